/*
 * The first "seg" entry disables this trigger's collider, freezes control and plays two lines. The
 * pet then steps forward, turns left and steps left, and is appended to the player's body. The
 * segment count is raised, and the scene object and this trigger are destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Get_Pet_Event : MonoBehaviour
{
    public GameObject targetScene;
    public Color myCol = Color.black;

    public Pet pet;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "seg")
        {
            float timeInterval = 2f;
            StartCoroutine(Communication(timeInterval));
            // Disabling the collider means later entries cannot start a second copy of the
            // sequence.
            GetComponent<Collider>().enabled = false;
        }
    }

    /// <summary>
    /// The second wait is timeInterval/2 and the pet's two steps are 0.5 s apart, so with 2 s the
    /// pet joins 3.5 s after entry.
    /// </summary>
    IEnumerator Communication(float timeInterval)
    {
        Player.Instance.canControl = false;

        EventHandler.UpdateReminderText("谢谢你解救了我！", myCol, 4);
        yield return new WaitForSeconds(timeInterval);
        EventHandler.UpdateReminderText("让我们一起旅行吧！", myCol, 0);
        yield return new WaitForSeconds(timeInterval/2);

        pet.CheckMove(Vector3.forward);
        yield return new WaitForSeconds(0.5f);
        pet.transform.rotation = Quaternion.LookRotation(Vector3.left);

        pet.CheckMove(Vector3.left);        //加入队伍动画
        Player.Instance.body.Add(pet);
        // The id is the pet's index in body. Example: with 2 entries before Add, Count becomes 3
        // and id becomes 2.
        pet.id = Player.Instance.body.Count - 1;
        Player.Instance.segmentTotalNum += 1;

        EventHandler.HideReminderText();
        Player.Instance.canControl = true;

        // The pet was added to body before these objects are destroyed.
        Destroy(targetScene);
        Destroy(gameObject);
    }

}
