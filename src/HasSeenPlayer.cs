/*
 * Component with empty Start and Update; it does nothing.
 */
using UnityEngine;

public class HasSeenPlayer : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
