/*
 * Moves the companion block one grid cell. It climbs onto a one-high obstacle or steps down a
 * one-unit drop, using its own slide animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pet : Segment
{
    public override void CheckMove(Vector3 dir){
        direction=dir;
        Collider[] col0=Physics.OverlapSphere(transform.position+direction,0.1f);
        // An occupied target is climbed only if the cell above it is free and the obstacle is not
        // another pet. Otherwise the move is cancelled.
        if(col0.Length!=0){
            print("wall!");
            if(Physics.OverlapSphere(transform.position+direction+Vector3.up,0.1f).Length==0){
                if(col0[0].tag!="pet"){
                        StartCoroutine(LerpMove(dir+Vector3.up));
                        direction=Vector3.zero;
                }
            }else{
                direction=Vector3.zero;
            }
        }else{
            print("pet");
            // A probe 0.3 below the target centre finding exactly one collider means a flat move.
            // Otherwise an empty cell a full unit down makes it step down.
            Collider[] col1=Physics.OverlapSphere(transform.position+direction+new Vector3(0,-0.3f,0),0.1f);
            if(col1.Length==1){
                StartCoroutine(LerpMove(dir));
                direction=Vector3.zero;
            }else{
                Collider[] col2=Physics.OverlapSphere(transform.position+direction+Vector3.down,0.1f);
                if(col2.Length==0){
                    StartCoroutine(LerpMove(dir+Vector3.down));
                    direction=Vector3.zero;
                }else{
                    StartCoroutine(LerpMove(dir));
                    direction=Vector3.zero;
                }
            }
        }
    }

    /// <summary>
    /// Clears canMove for about moveTime seconds while sliding one step, then sets it back.
    /// </summary>
    IEnumerator LerpMove(Vector3 dir){
        Player.Instance.canMove=false;
        float percent=0;
        float sp=1/moveTime;
        Vector3 originalPos=transform.position;
        while(percent<1){
            percent+=Time.deltaTime*sp;
            transform.position=Vector3.Lerp(originalPos,originalPos+dir,percent);
            yield return null;
        }
        Player.Instance.canMove=true;
    }
}
