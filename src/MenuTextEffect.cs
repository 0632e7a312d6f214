/*
 * Blinking menu text: a coroutine switches between message and message_blink every delay seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuTextEffect : MonoBehaviour
{
    public Text _text;
    public float delay ;
    public string message;
    public string message_blink;


    void Start()
    {
        // Started by name, so StopCoroutine with the same string can stop it.
        StartCoroutine("textEffect");
    }

    IEnumerator textEffect()
    {
        // Loops forever; Unity stops the coroutine when this GameObject is deactivated or
        // destroyed.
        while (true)
        {
            _text.text = message;
            yield return new WaitForSeconds(delay);
            _text.text = message_blink;
            yield return new WaitForSeconds(delay);
        }
        
    }
}
