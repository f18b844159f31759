/*
 * On Awake, the title, start and exit images are taken from the first three children, in that
 * order. StartGame fades all three from white to clear over showTime. It then gives the player
 * control, activates segControlling and destroys the title object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TitleUI : MonoBehaviour
{
    public GameObject segControlling;
    public float showTime = 0.5f;
    Image title;
    Image start;
    Image exit;
    void Awake()
    {
        // This depends on child order: index 0 is the title, 1 is start and 2 is exit. Fewer than
        // three children makes GetChild throw.
        title = transform.GetChild(0).GetComponent<Image>();
        start = transform.GetChild(1).GetComponent<Image>();
        exit = transform.GetChild(2).GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void StartGame()
    {
        StartCoroutine( LerpDisappear());
    }


    public void Exit()
    {
        // Application.Quit has no effect when running inside the Unity Editor.
        Application.Quit();
    }

    IEnumerator LerpDisappear()
    {
        float percent = 0;
        // With showTime 0.5, fadeSpeed is 2, so the fade finishes after about half a second of
        // frames.
        float fadeSpeed = 1 / showTime;


        //transition
        while (percent < 1)
        {
            percent += Time.deltaTime * fadeSpeed;
            title.color = Color.Lerp(Color.white, Color.clear, percent);
            start.color = Color.Lerp(Color.white, Color.clear, percent);
            exit.color = Color.Lerp(Color.white, Color.clear, percent);

            yield return null;
        }

        Player.Instance.canControl = true;
        segControlling.SetActive(true);
        Destroy(this.gameObject);
    }
}
