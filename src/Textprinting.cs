/*
 * Clears the label's text at Start, then after three seconds types it back one character every
 * 0.05 seconds and destroys this object three seconds later; a 20-character message ends about
 * seven seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Textprinting : MonoBehaviour
{
	public Text TextGameObject;
    private string text;

    void Start()
	{
        text = TextGameObject.text; 
		TextGameObject.text = "";          
		StartCoroutine(TextCoroutine());
	}

    private IEnumerator TextCoroutine()
    {
        yield return new WaitForSeconds(3.00f);
		
        foreach (char c in text)
		{
           TextGameObject.text += c;
           yield return new WaitForSeconds(0.05f);
		};
		yield return new WaitForSeconds(3.00f);
		Destroy(gameObject);

	}
}
