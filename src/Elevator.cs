/*
 * Lifts or lowers a stack by height units when a segment enters, if the path is clear and the
 * stack counts exactly weight. Each ride reverses isFloatingUp. A later exit does not send it
 * back, so the next entry rides in the new direction. flag marks a refused entry so its exit only
 * hides the hint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Elevator : MonoBehaviour
{
    public Color hintTxtCol = Color.black;
    [Header("max float height")]
    public int height;
    [Header("max float weight")]
    public int weight;
    public float floatTime;
    //-1:downwards, 1:upwards
    public int isFloatingUp;
    public List<Transform> body = new List<Transform>();
    public bool canFloat = true;
    public bool flag;

    void Start() {
    }

    private void OnTriggerEnter(Collider other) {
        if(!canFloat || other.tag!="seg"){
            return;
        }
        // Probes offsets weight through height along isFloatingUp. Any collider not tagged bubble
        // blocks the ride. For example, weight 2 and height 4 moving up checks 2, 3 and 4 units
        // above.
        for(float i=weight;i<=height;i++){
            Collider[] _col0=Physics.OverlapSphere(transform.position+new Vector3(0,isFloatingUp*i,0),0.1f);
            if(_col0.Length!=0 && _col0[0].tag != "bubble"){
                EventHandler.UpdateReminderText("泡泡的路被挡住了", hintTxtCol, 3);
                flag=true;
                return;
            }
        }
        body.Add(other.transform);
        // Gathers up to four transforms above, stopping at an empty cell or a wall. Together with
        // the entering one, this gives the count compared with weight.
        for(int i=1;i<5;i++){
            Collider[] col=Physics.OverlapSphere(transform.position+new Vector3(0,i),0.1f);
            if(col.Length!=0 && col[0].tag != "wall"){
                body.Add(col[0].transform);
            }else{
                break;
            }
        }
        if(body.Count!=weight){
            EventHandler.UpdateReminderText("大小不匹配...", hintTxtCol, 3);
            body.Clear();
            flag=true;
            Player.Instance.canMove=true;
            return;
        }
        StartCoroutine(IFloat(isFloatingUp));
    }
    
    private void OnTriggerExit(Collider other){
        if(flag){
            EventHandler.HideReminderText();
            flag=false;
            return;
        }
        // Exits during a ride are ignored, so body stays intact for IFloat.
        if(!canFloat){
            return;
        }
        body.Clear();
    }

    IEnumerator IFloat(int dir){
        Player.Instance.canControl=false;
        canFloat=false;
        int num=body.Count;
        yield return new WaitForSeconds(0.5f);
        float percent=0;
        float fadeSpeed=1/floatTime;
        Vector3 originalPos=transform.position;
        while(percent<1){
            percent+=Time.deltaTime*fadeSpeed;
            transform.position=Vector3.Lerp(originalPos,originalPos+new Vector3(0,dir*height,0),percent);
            for(int i=0;i<num;i++){
                body[i].transform.position=transform.position+new Vector3(0,i,0);
            }
            yield return null;
        }
        canFloat=true;
        // body is not cleared here. It is emptied by the next exit once canFloat is true again.
        isFloatingUp=-isFloatingUp;
        Player.Instance.canControl=true;
    }

}
