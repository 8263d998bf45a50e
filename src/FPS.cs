/*
 * Works out frames per second from the last frame's duration, shows it truncated to an integer,
 * and quits on Escape.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FPS : MonoBehaviour
{
    [SerializeField] private TMP_Text counter;

    public static float fps = 0;

    void Update()
    {
        fps = 1.0f / Time.deltaTime;

        counter.text = "FPS: " + ((int)FPS.fps).ToString();

		if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

    }
}
