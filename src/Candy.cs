/*
 * When a Player-tagged collider enters this trigger, it lowers the shared Counter's Candies by one
 * and removes this object.
 */
using UnityEngine;

public class Candy : MonoBehaviour
{
    [SerializeField] private Counter Counter;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Counter.Candies--;
            Destroy(gameObject);
        }
    }
}
