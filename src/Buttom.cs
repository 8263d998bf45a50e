/*
 * Sets the Animator's "go" flag when FadeToLevel is called, and quits the application when Escape
 * is pressed.
 */
using UnityEngine;

public class Buttom : MonoBehaviour
{
    public int scene = 1;
    private Animator anim;

    public void Start()
	{
		
        anim = GetComponent<Animator>();

	}
	public void FadeToLevel()
    {
		anim.SetBool("go",true);
		
	}
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

}
