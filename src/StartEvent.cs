/*
 * The first "seg" entry disables the collider and plays two lines, 2 seconds each, with control
 * frozen. After hiding the reminder and restoring control, it waits one more interval before
 * destroying tutorialScene and itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartEvent : MonoBehaviour
{
    public Color myCol = Color.black;
    public GameObject tutorialScene;


    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "seg")
        {
            float timeInterval = 2f;
            StartCoroutine(Communication(timeInterval));
            GetComponent<Collider>().enabled = false;
        }
    }

    IEnumerator Communication(float timeInterval)
    {
        Player.Instance.canControl = false;

        EventHandler.UpdateReminderText("泡泡不见了...暂时回不去了。", myCol, 0);
        yield return new WaitForSeconds(timeInterval);

        EventHandler.UpdateReminderText("开始登山之旅吧！", myCol, 0);
        yield return new WaitForSeconds(timeInterval);

        EventHandler.HideReminderText();
        Player.Instance.canControl = true;

        // The extra wait delays removal of the tutorial scene until 2 seconds after the player can
        // move again.
        yield return new WaitForSeconds(timeInterval);
        Destroy(tutorialScene);
        Destroy(gameObject);
    }
}
