/*
 * A stranded segment calls out in targetCol for three lines, 2 seconds each, with control frozen.
 * Control then returns, the segment joins the player's body with id equal to its index, and the
 * total count rises. A control hint in myCol follows for 2 more seconds before the trigger
 * destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class RescueFriend : MonoBehaviour
{
    public Color targetCol;
    public Color myCol;
    public Segment target;

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "seg")
        {
            float timeInterval = 2f;
            StartCoroutine(Communication(timeInterval));
            // Turning off the collider keeps the rescue from running twice.
            GetComponent<Collider>().enabled = false;
        }
    }

    IEnumerator Communication(float timeInterval)
    {
        Player.Instance.canControl = false;

        EventHandler.UpdateReminderText("嘿！朋友！救救我！", targetCol, 1);
        yield return new WaitForSeconds(timeInterval);

        EventHandler.UpdateReminderText("我也不知道我是怎么上来的...", targetCol, 1);
        yield return new WaitForSeconds(timeInterval);

        EventHandler.UpdateReminderText("总之，麻烦你接我一下啦", targetCol, 1);
        yield return new WaitForSeconds(timeInterval);

        // Control comes back before the hint is shown, so the player can act while the hint is
        // still visible.
        Player.Instance.canControl = true;
        Player.Instance.body.Add(target);
        target.id = Player.Instance.body.Count - 1;
        Player.Instance.segmentTotalNum += 1;
        EventHandler.UpdateReminderText("按【Q】可以切换控制的方块",myCol, 3);
        yield return new WaitForSeconds(timeInterval);

        EventHandler.HideReminderText();

        Destroy(gameObject);
    }
}
