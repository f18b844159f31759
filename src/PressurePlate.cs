/*
 * Opens a door when a segment with the right id lands with exactly targetWeight pieces stacked.
 * The door slides along doorOpenDirection, is destroyed, and a message briefly shows. A wrong id
 * or weight only shows a hint, which is hidden when a segment leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PressurePlate : MonoBehaviour
{
    public Vector3 doorOpenDirection = Vector3.right;
    public Transform targetDoor;
    public int targetWeight;
    [Header("0-红,1-橙,2-黄")]
    public int targetId;
    public float doorSwitchTime;
    public bool isPressed;
    public Color hintTxtCol = Color.black;
    int hintShown;

    private void OnTriggerEnter(Collider other) {
        if(other.tag!="seg" || isPressed){
            return;
        }
        if(other.GetComponent<Segment>().id!=targetId){
            EventHandler.UpdateReminderText("换个颜色在底下试试？", hintTxtCol, 3);
            hintShown=1;
        }else if(Physics.OverlapSphere(transform.position+new Vector3(0,targetWeight-1,0),0.1f).Length==0 
        || Physics.OverlapSphere(transform.position+new Vector3(0,targetWeight,0),0.1f).Length!=0){
            EventHandler.UpdateReminderText("重量不匹配...", hintTxtCol, 3);
            hintShown=2;
        }else{
            StartCoroutine(Press(doorOpenDirection,0.5f));
            // isPressed is set before the delayed slide, so later entries are ignored and the door
            // opens once.
            isPressed=true;
        }
    }
    private void OnTriggerExit(Collider other){
        if(other.tag!="seg"){
            return;
        }
        // hintShown is never reset, so once any hint has shown every later exit hides the text.
        if(hintShown!=0){
            EventHandler.HideReminderText();
        }
    }

    IEnumerator Press(Vector3 dir, float delay){
        yield return new WaitForSeconds(delay);
        float percent=0;
        // The door slides over about doorSwitchTime seconds, after the 0.5 second delay.
        float fadeSpeed=1/doorSwitchTime;
        Vector3 originalPos=targetDoor.position;
        while(percent<1){
            percent+=Time.deltaTime*fadeSpeed;
            targetDoor.position=Vector3.Lerp(originalPos,originalPos+dir,percent);
            yield return null;
        }
        Destroy(targetDoor.gameObject);
        EventHandler.UpdateReminderText("似乎什么地方打开了...", hintTxtCol, 3);
        yield return new WaitForSeconds(1.0f);
        EventHandler.HideReminderText();
    }
}
