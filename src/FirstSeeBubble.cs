/*
 * On entry by a "seg" collider, control is frozen while three reminder lines play 2 seconds apart.
 * Then the reminder is hidden and control returns. Unlike the vine trigger, the whole GameObject
 * is destroyed afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FirstSeeBubble : MonoBehaviour
{
    /// <summary>
    /// Has no default, so unless set in the Inspector it is transparent black (all components
    /// zero).
    /// </summary>
    public Color myCol;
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

        EventHandler.UpdateReminderText("方形的...泡泡？", myCol, 0);
        yield return new WaitForSeconds(timeInterval);

        EventHandler.UpdateReminderText("正好能容下我们。", myCol, 0);
        yield return new WaitForSeconds(timeInterval);

        EventHandler.UpdateReminderText("站进去试试？", myCol, 0);
        yield return new WaitForSeconds(timeInterval);

        EventHandler.HideReminderText();
        Player.Instance.canControl = true;

        Destroy(gameObject);
    }
}
