/*
 * Carries a stack of blocks up or down when a segment enters the trigger, then reverses direction
 * for the next ride. OnTriggerEnter checks the color and the stack size. It starts IFloat only
 * when the count equals weight. IFloat moves the cloud and pins each gathered transform above it.
 * canFloat blocks new rides while a ride runs. flag marks a refused entry, so the next exit only
 * hides the hint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public int targetId = -1;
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
        // A targetId of -1 accepts any segment id. Otherwise a mismatched id shows a hint and sets
        // flag.
        if(targetId!=-1){
            //颜色不匹配检测
            if(other.GetComponent<Segment>().id!=targetId){
                EventHandler.UpdateReminderText("这个泡泡只接纳颜色一致的方块...", hintTxtCol, 3);
                body.Clear();
                flag=true;
                return;
            }
        }
        body.Add(other.transform);
        // Probes 1 to 4 units above the cloud, so at most 5 transforms are gathered. The scan
        // stops at the first empty cell or wall.
        for(int i=1;i<5;i++){
            Collider[] col=Physics.OverlapSphere(transform.position+new Vector3(0,i),0.1f);
            if(col.Length!=0 && col[0].tag != "wall"){
                body.Add(col[0].transform);
            }else{
                break;
            }
        }
        // Only an exact count rides. With weight 3, stacks of 2 or 4 are refused.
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
        if(!canFloat || other.tag!="seg"){
            return;
        }
        print("exit");
        // Clearing body first means IFloat carries nothing, so the cloud returns empty in the
        // direction flipped by the last ride.
        body.Clear();
        StartCoroutine(IFloat(isFloatingUp));
    }

    IEnumerator IFloat(int dir){
        Player.Instance.canControl=false;
        canFloat=false;
        int num=body.Count;
        yield return new WaitForSeconds(0.5f);
        float percent=0;
        float fadeSpeed=1/floatTime;
        Vector3 originalPos=transform.position;
        // percent grows by deltaTime/floatTime each frame, so the ride takes about floatTime
        // seconds. Lerp clamps the final overshoot past 1.
        while(percent<1){
            percent+=Time.deltaTime*fadeSpeed;
            transform.position=Vector3.Lerp(originalPos,originalPos+new Vector3(0,dir*height,0),percent);
            for(int i=0;i<num;i++){
                body[i].transform.position=transform.position+new Vector3(0,i,0);
            }
            yield return null;
        }
        canFloat=true;
        isFloatingUp=-isFloatingUp;
        Player.Instance.canControl=true;
        body.Clear();
    }

}
