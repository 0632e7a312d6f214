using UnityEngine;

public class PlayerPosition : MonoBehaviour
{ 
    // Start is called before the first frame update
    void Start()
    {
        position = transform.position;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        position = transform.position;
    }

    /// <summary>
    /// Static copy read by other scripts. LateUpdate refreshes it after this frame's movement.
    /// </summary>
    public static Vector3 position = Vector3.zero;
}
