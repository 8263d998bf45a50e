/*
 * Clears the label's text at Start; when a Player enters the trigger, a coroutine waits three
 * seconds, types the text one character every 0.05 seconds, waits three more seconds and loads
 * scene by build index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Win : MonoBehaviour
{
	public Text TextGameObject;
    private string text;
	public int scene;
	private bool won;

    void Start()
	{
        // Saving the text before clearing it lets the coroutine rebuild it from empty.
        text = TextGameObject.text; 
		TextGameObject.text = "";          
		
	}

	    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && !won)
        {
            // Only the first Player entry types the message and loads; later entries do nothing.
            won = true;
            StartCoroutine(TextCoroutine());
        }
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
		SceneManager.LoadScene(scene);

	}
}
