/*
 * Gives callers one method that deactivates this component's own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
public class TextController : MonoBehaviour
{
    public void DisableObject()
    {
        gameObject.SetActive(false);
    }
}
