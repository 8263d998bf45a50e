/*
 * FadeToLevel fires the Animator's fade trigger and, after seven seconds, loads the scene at build
 * index scene; Start must have cached the Animator first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Sceneload : MonoBehaviour
{
    public int scene = 1;

    private Animator anim;

    public void Start()
    {

        anim = GetComponent<Animator>();

    }

    public void FadeToLevel()
    {
        anim.SetTrigger("fade");
        StartCoroutine(TimeWait());
    }

    private IEnumerator TimeWait()
    {
        yield return new WaitForSeconds(7f);
        SceneManager.LoadScene(scene);

    }

  }
