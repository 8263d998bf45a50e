/*
 * When a Killer-tagged collider enters, it activates trg and deactivates my, which swaps the
 * object that is shown.
 */
using UnityEngine;
using TMPro;

public class Off : MonoBehaviour
{
   public GameObject trg;
   public GameObject my;
   void OnTriggerEnter2D(Collider2D col)
    {

        if (col.gameObject.tag == "Killer")
        {
            trg.gameObject.SetActive(true);
            my.gameObject.SetActive(false);
        }

    }
}
