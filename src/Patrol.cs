/*
 * Moves a Rigidbody2D back and forth along a horizontal segment that reaches distance to each side
 * of where the object stood at Awake. Each call to Patrolling reverses velocity when the object
 * has passed the end it is heading for, raises the direction-change event, and adds the frame time
 * to a counter. IfTimeToInterrupt compares that counter with TimeToInterrupt. OnEnable zeroes the
 * counter and unsubscribes every handler, so a re-enabled object starts with neither.
 */
using System;
using UnityEngine;

public class Patrol : MonoBehaviour
{
    public Vector2 StartPoint;
    public Vector2 LeftPoint;
    public Vector2 RightPoint;
    public Vector2 velocity;
    public Rigidbody2D _rigid;

    
    public float speed;
    public float distance;

    public bool changeDirection;

    public float TimeToInterrupt;
    public float TimeInPatrooling;
    public delegate void ChangeDirectionHandler();

    public event ChangeDirectionHandler _changeDirection;

    /// <summary>
    /// The patrol ends come from the current position: at x = 4 with distance 3 they are x = 1 and
    /// x = 7. Velocity always starts pointing right at speed.
    /// </summary>
    public void SetPosition()
    {
        StartPoint = transform.position;   
        LeftPoint=new Vector2(StartPoint.x - distance, StartPoint.y);
        RightPoint = new Vector2(StartPoint.x + distance, StartPoint.y);
         _rigid = GetComponent<Rigidbody2D>();
        velocity = Vector2.right * speed;
    }
    void Awake()
    {
        SetPosition();
    }
   

    void OnEnable()
    {
        ResetTimeInPatrooling();
        DeleteHandlers();
    }
    public void Patrolling()
    {
        // Reset on each call. Once one block below reverses velocity, this flag stops the other
        // block from reversing it straight back in the same call.
        changeDirection = false;

        if (velocity.x > 0)
        {
            if (transform.position.x > RightPoint.x && !changeDirection)
            {
                changeDirection = true;
                
                if (_changeDirection != null)
                {

                    _changeDirection();
                }
               velocity *= -1;
            }
                
        }
        
        
        if (velocity.x < 0)
        {
           
            if (transform.position.x < LeftPoint.x && !changeDirection)
            {
                changeDirection = true;
        
                if (_changeDirection != null)
                {
                    
                    _changeDirection();
                }
                velocity *= -1;
            }
        }
        // Grows by Time.deltaTime, so it counts seconds only if Patrolling runs once per frame.
        TimeInPatrooling += Time.deltaTime;
        _rigid.velocity = velocity;
      
    }

    public void ResetTimeInPatrooling()
    {
        TimeInPatrooling = 0;
    }

    public bool IfTimeToInterrupt()
    {
        if(TimeInPatrooling>=TimeToInterrupt)
        {
            return true;
        }

        return false;
    }

    public void DeleteHandlers()
    {
        if (_changeDirection == null)
        {
            return;
        }
        // The invocation list is copied first, so each handler can be removed while the loop runs.
        Delegate[] _invockedEvents = _changeDirection.GetInvocationList();

        foreach (Delegate _d in _invockedEvents)
        {
            _changeDirection -= _d as ChangeDirectionHandler;
        }
    }
}
