/*
 * Highlights its Outline while a "seg" collider is inside the trigger and runs a three-line pickup
 * message, 2 seconds each, with control frozen. It then restores control, turns on canUseGun and
 * destroys the pickup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GetGunEvent : MonoBehaviour
{
    public Color myCol = Color.black;
    private Outline highlight;

    // Start is called before the first frame update
    void Start()
    {
        // Fetched in Start because both trigger handlers use it.
        highlight = GetComponent<Outline>();  //Get Outline Component
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "seg")
        {
            highlight.enabled = true;
            float timeInterval = 2f;
            StartCoroutine(Communication(timeInterval));
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Any exiting collider turns the highlight off, not only "seg" ones.
        highlight.enabled = false;

    }


    IEnumerator Communication(float timeInterval)
    {
        Player.Instance.canControl = false;

        EventHandler.UpdateReminderText("捡到了一把神奇的枪！", myCol, 0);
        yield return new WaitForSeconds(timeInterval);

        EventHandler.UpdateReminderText("按【F】可以发射和控制的角色颜色一致的子弹", myCol, 3);
        yield return new WaitForSeconds(timeInterval);

        EventHandler.UpdateReminderText("试着打一下前面那个奇怪的接收器？", myCol, 0);
        yield return new WaitForSeconds(timeInterval);

        EventHandler.HideReminderText();
        Player.Instance.canControl = true;
        // Set only after the message sequence, so the gun stays unusable during the dialogue.
        Player.Instance.canUseGun = true;

        Destroy(gameObject);
    }
}
