/*
 * Checks the cells under the entry for a clear fall, gathers the entering segment and the column
 * above it into body, then starts IDrop. IDrop animates body[0] down from the waterfall's position
 * and keeps each other piece i units above it. canDrop and Player canMove stay false from the
 * check until the drop ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drops the whole stack down height units when a segment enters.
/// </summary>
public class Waterfall : MonoBehaviour
{
    public int height;
    public float dropTime;
    public List<Transform> body = new List<Transform>();
    public bool canDrop = true;

    void Start() {
    }

    private void OnTriggerEnter(Collider other) {
        if(!canDrop || other.tag!="seg"){
            return;
        }
        Player.Instance.canMove=false;
        // Any non-wall collider from 1 to height units below blocks the fall. Walls are allowed.
        // With height 3, the probes are at -1, -2 and -3.
        for(int i=1;i<=height;i++){
            Collider[] col=Physics.OverlapSphere(transform.position+new Vector3(0,-i,0),0.1f);
            if(col.Length!=0 && col[0].tag != "wall"){
                EventHandler.UpdateReminderText("瀑布被挡住了", Color.black, 3);
                Player.Instance.canMove=true;
                body.Clear();
                return;
            }
        }
        body.Add(other.transform);
        // Gathers up to segmentTotalNum-1 segments or the companion above the entry point,
        // stopping at the first cell that holds neither.
        for(int i=1;i<Player.Instance.segmentTotalNum;i++){
            Collider[] col=Physics.OverlapSphere(transform.position+new Vector3(0,i),0.1f);
            if(col.Length!=0 && (col[0].tag=="seg" || col[0].tag=="pet")){
                body.Add(col[0].transform);
            }else{
                break;
            }
        }
        StartCoroutine(IDrop());
    }

    private void OnTriggerExit(Collider other) {
        // Pet exits and any exit during a drop are ignored, so body stays filled until IDrop
        // finishes.
        if(!canDrop || other.tag=="pet"){
            return;
        }
        body.Clear();
    }

    IEnumerator IDrop(){
        canDrop=false;
        int num=body.Count;
        yield return new WaitForSeconds(0.5f);
        float percent=0;
        float fadeSpeed=1/dropTime;
        Vector3 originalPos=transform.position;
        while(percent<1){
            percent+=Time.deltaTime*fadeSpeed;
            // Starts from the waterfall's position rather than body[0]'s, so the entering segment
            // is aligned to the waterfall cell as it falls.
            body[0].transform.position=Vector3.Lerp(originalPos,originalPos+new Vector3(0,-height,0),percent);
            for(int i=1;i<num;i++){
                body[i].transform.position=body[0].transform.position+new Vector3(0,i,0);
            }
            yield return null;
        }
        canDrop=true;
        Player.Instance.canMove=true;
        body.Clear();
    }
}
