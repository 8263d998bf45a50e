/*
 * Moves the player each frame from the Horizontal and Vertical axes, turns it to face its
 * horizontal direction and sets the Up animation flag.
 */
using UnityEngine;

public class Survivor : MonoBehaviour
{
	
	
	public float speed = 1f;
	
	private bool flip = true;
	
	private Animator anim;
	public GameObject Sound;
	
	

	void Start()
	{
		
		
        anim = GetComponent<Animator>();
	

	}
	
    void Update()
    {
		
		float moveX = Input.GetAxis("Horizontal");
		float moveY = Input.GetAxis("Vertical");

		GetComponent<Rigidbody2D>().velocity = new Vector2(moveX*speed, moveY*speed);

		// The attached AudioSource is enabled only while the player moves, whereas Sound is active
		// only while the player stands still.
		if((moveX == 0f) && (moveY == 0f)){
		GetComponent<AudioSource>().enabled = false;
		
		}else{
		GetComponent<AudioSource>().enabled = true;}

		if((moveX != 0f) || (moveY != 0f)){
		Sound.gameObject.SetActive(false);
		
		}else{
		Sound.gameObject.SetActive(true);}
		
		if((moveX < 0) && flip)
		{
		Flip();
		}
		if((moveX > 0) && !flip)
		{
		Flip();
		}
		// Up is set only when upward input is exactly full; a smoothed value such as 0.5 leaves it
		// false.
		if(moveY == 1f)
		{
		anim.SetBool("Up", true);
		}
		else
		{
		anim.SetBool("Up", false);
		}
		
    }
	
	void Flip ()
    {
        Vector3 theScale = gameObject.transform.localScale;
        theScale.x *= -1;
 
        gameObject.transform.localScale = theScale;
 
        flip = !flip;
    }

}
