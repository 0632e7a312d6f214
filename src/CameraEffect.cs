using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the camera after an explosion; the shake always ends where the camera began.
/// </summary>
public class CameraEffect : MonoBehaviour
{
    public float duration;
    public float magnitude;
    private Vector3 _startPos;

    void Start()
    {
        _startPos = transform.localPosition;
    }

    public void Effect()
    {
        StartCoroutine("shake");
    }

    private IEnumerator shake()
    {
        float _end = Time.time + duration;
        while (Time.time < _end)
        {
            transform.localPosition = _startPos + (Vector3)(Random.insideUnitCircle * magnitude);
            yield return null;
        }
        transform.localPosition = _startPos;
    }
}
