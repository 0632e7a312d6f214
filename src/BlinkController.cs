/*
 * Blinks the sprite by switching its renderer off and then on again, blinkCount times, with each
 * phase lasting blinkTime seconds. After the blinks it raises _doThings if that event has
 * subscribers.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Blinks the sprite blinkCount times, then raises _doThings.
/// </summary>
public class BlinkController : MonoBehaviour
{
    public SpriteRenderer _renderer;
    public int blinkCount;
    public float blinkTime;

    public delegate void DoThingsHandler();
    public event DoThingsHandler _doThings;

    public void DoBlink()
    {
        StartCoroutine("blink");
    }

    private IEnumerator blink()
    {
        // When blinkCount is zero or less, the loop never runs and the event fires at once, inside
        // DoBlink.
        for (int i = 0; i < blinkCount; i++)
        {
            _renderer.enabled = false;
            yield return new WaitForSeconds(blinkTime);
            _renderer.enabled = true;
            yield return new WaitForSeconds(blinkTime);
        }

        if (_doThings != null)
        {
            _doThings();
        }
    }
}
