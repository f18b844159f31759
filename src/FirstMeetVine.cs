/*
 * On entry by a "seg" collider, control is frozen while three reminder lines play 2 seconds apart,
 * 6 seconds in all. The reminder is then hidden and control returns. Only this component is
 * destroyed, so the GameObject stays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FirstMeetVine : MonoBehaviour
{
    public Color myCol = Color.black;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "seg")
        {
            float timeInterval = 2f;
            StartCoroutine(Communication(timeInterval));
        }
    }

    IEnumerator Communication(float timeInterval)
    {
        Player.Instance.canControl = false;

        EventHandler.UpdateReminderText("藤蔓挡住了去路...", myCol, 1);
        yield return new WaitForSeconds(timeInterval);

        EventHandler.UpdateReminderText("没关系,我带了开山刀", myCol, 0);
        yield return new WaitForSeconds(timeInterval);

        EventHandler.UpdateReminderText("小红对着藤蔓可以按【E】清除藤蔓", myCol, 3);
        yield return new WaitForSeconds(timeInterval);

        EventHandler.HideReminderText();
        Player.Instance.canControl = true;

        Destroy(this);
    }
}
