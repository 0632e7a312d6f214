/*
 * Makes an object jitter forever, switching every delay seconds between its start position and
 * that position plus offset.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShakeEffect : MonoBehaviour
{
    public float delay;
    public Vector3 _startPos;
    public Vector3 _shakePos;
    public Vector3 offset;

    void Start()
    {
        _startPos = transform.position;
        _shakePos = transform.position + offset;

        // Started by name, so renaming shake breaks it; both positions are captured once, just
        // above.
        StartCoroutine("shake");
    }

    private IEnumerator shake()
    {
        while (true)
        {
            transform.position = _shakePos;
            yield return new WaitForSeconds(delay);
            transform.position = _startPos;
            yield return new WaitForSeconds(delay);
        }
    }
}
