/*
 * Moves an enemy at a constant velocity, turns it to face its horizontal direction and reacts to
 * tagged triggers. Touching Player activates Sound, destroys Gamer, spawns RIP here and starts
 * TextCoroutine, which types out the saved message and then loads scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Killer : MonoBehaviour
{
    public float speedx = 1f;
    public int scene;
    public float speedy;
    public GameObject Gamer;
    public GameObject RIP;
    public GameObject Sound;
    private Animator anim;
    

    public int cold = 0;

    private bool flip = true;

	public Text TextGameObject;
    private string text;



    void Start()
	{
		
		
        anim = GetComponent<Animator>();
		// The inspector text is saved and the label cleared, so TextCoroutine can reveal it one
		// character at a time.
		text = TextGameObject.text; 
		TextGameObject.text = "";         

	}
    void Update()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(speedx, speedy);


        // flip is true while the sprite faces its starting direction and each Flip toggles it, so
        // the sprite is mirrored only when movement and facing disagree.
        if ((speedx < 0) && flip)
        {
            Flip();
        }
        if ((speedx > 0) && !flip)
        {
            Flip();
        }
    }
    void Flip()
    {
        Vector3 theScale = gameObject.transform.localScale;
        theScale.x *= -1;

        gameObject.transform.localScale = theScale;

        flip = !flip;
    }
        void OnTriggerEnter2D(Collider2D col)
        {
            if (col.gameObject.tag == "Player")
            {
                Sound.gameObject.SetActive(true);
                Destroy(Gamer);
                Instantiate(RIP, transform.position, Quaternion.identity);
                StartCoroutine(TextCoroutine());
				

            }

            if (col.gameObject.tag == "Behind")
            {
                // Reverses horizontal direction: a speedx of 2 becomes -2, and the next Update
                // then flips the sprite.
                speedx = speedx * -1;
            }

            if (col.gameObject.tag == "RightUp")
            {
                // With cold at 0, a RightUp corner turns movement downward and LeftDown turns it
                // left; with cold at 1, they turn it left and upward.
                if (cold == 0) { speedx = 0; speedy = -3f; anim.SetBool("Down", true); }
                if (cold == 1) { speedx = -3f; speedy = 0; anim.SetBool("Up", false); }

            }
            if (col.gameObject.tag == "LeftDown")
            {
                if (cold == 0) { speedx = -3f; speedy = 0; anim.SetBool("Down", false); }
                if (cold == 1) { speedx = 0; speedy = 3f; anim.SetBool("Up", true); }

            }

            if (col.gameObject.tag == "Coldtracker1")
            {
                cold = 1;

            }
            if (col.gameObject.tag == "Coldtracker0")
            {
                cold = 0;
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
		yield return new WaitForSeconds(5.00f);
		SceneManager.LoadScene(scene);

	}

    }
