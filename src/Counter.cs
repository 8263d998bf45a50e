/*
 * Shows the number of remaining Candies every frame; once Candies reaches zero, it destroys the
 * door and activates the Sound object.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Counter : MonoBehaviour
{
    [SerializeField] private TMP_Text counter;

    public int Candies;

    public GameObject door;
    public GameObject Sound;



    private void Update()
    {
        counter.text = "Осталось конфет: " + Candies.ToString();
        if (Candies == 0)
        {
            Destroy(door);
            Sound.gameObject.SetActive(true);
        }
    }
}
