/*
 * Moves the object down along its own axis at speed units per second and deactivates it delay
 * seconds after each enable.
 */
using UnityEngine;

public class ScreenLane : MonoBehaviour
{

    public float delay;
    public float speed;
    // Use this for initialization
    private void OnEnable()
    {
        Invoke("DestroyMe", delay);
    }

    private void Update()
    {
        transform.Translate(-Vector3.up * speed * Time.deltaTime);
    }

    public void DestroyMe()
    {
        gameObject.SetActive(false);
    }

    
}
