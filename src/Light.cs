/*
 * Turns the light object on when a Player or RIP enters this trigger, and off only when a Player
 * leaves.
 */
using UnityEngine;

public class Light : MonoBehaviour
{
    public GameObject light;


    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" || col.gameObject.tag == "RIP") {
            light.gameObject.SetActive(true);
        }
            
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            light.gameObject.SetActive(false);
        }
    }
}
