/*
 * When a "seg"-tagged collider enters, player control is frozen and a reminder is shown for 2
 * seconds, then hidden, and control returns. Destroy(this) removes only this component and leaves
 * the GameObject in the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollectionEvent : MonoBehaviour
{
    public Color myCol = Color.black;

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "seg")
        {
            float timeInterval = 2f;
            StartCoroutine( Communication(timeInterval) );
        }
    }

    IEnumerator Communication(float timeInterval)
    {
        Player.Instance.canControl = false;

        EventHandler.UpdateReminderText("靠近按【E】可以拾取收藏品", myCol, 3);
        yield return new WaitForSeconds(timeInterval);

        EventHandler.HideReminderText();
        Player.Instance.canControl = true;

        Destroy(this);
    }
}
