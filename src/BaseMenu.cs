using UnityEngine;

/// <summary>
/// Base of the menu scripts; their buttons call the public methods of the subclasses.
/// </summary>
public class BaseMenu : MonoBehaviour
{
}
