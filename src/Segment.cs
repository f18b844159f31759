/*
 * One block of the player's stack. CheckMove slides this block one cell and carries a pet riding
 * on top. It then calls CheckMove on the segment directly below, so a move cascades down the
 * column. CheckIfSegmentRemain and CheckandGetRemainSegment probe the cell a given number of units
 * above or below by tag. Player uses them to build the controllable list and the stack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Segment : MonoBehaviour
{
    public Vector3 direction;
    [Header("0(红)-开山刀,1(橙)-稿子，2(黄)")]
    public int id;
    public float moveTime;
    public Sprite UIsprite;
    [Header("子弹")]
    public GameObject bullet;
    [Header("children: 0 - controlReminder, 1 - UIsprite")]
    public GameObject controlReminder;


    void Start()
    {
        controlReminder=transform.GetChild(0).gameObject;
    }

    public virtual void CheckMove(Vector3 dir){
        direction=dir;
        // A wall, segment, pet or special block in the target cell cancels this move. The return
        // comes before the cascade, so blocks below stay put too.
        Collider[] col=Physics.OverlapSphere(transform.position+direction,0.1f);
        if(col.Length!=0){
            if(col[0].tag=="wall" || col[0].tag=="seg" || col[0].tag=="pet" || col[0].tag =="special"){
                direction=Vector3.zero;
                return;
            }
        }
        //GetRemain
        Transform _remainTrans=CheckandGetRemainSegment(-1);
    
        //Pet is here!
        if(CheckIfSegmentRemain(1)==3){
            // The pet on top also needs a free target cell. If it is blocked, the return skips
            // this block and the cascade.
            Transform _petTrans=CheckandGetRemainSegment(1);
            Collider[] _petCol=Physics.OverlapSphere(_petTrans.position+direction,0.1f);
            if(_petCol.Length!=0){
                if(_petCol[0].tag=="wall" || _petCol[0].tag=="seg" || _petCol[0].tag=="pet"|| _petCol[0].tag =="special"){
                    direction=Vector3.zero;
                    return;
                }
            }
            StartCoroutine(ILerpMove(dir,_petTrans));
            print("let's go, pet!");
        }else{
            StartCoroutine(ILerpMove(dir));
        }

        // _remainTrans was probed before StartCoroutine, whose first step already shifts this
        // block. The lower segment then runs its own checks, so a blocked lower block stops while
        // upper ones still move.
        if(_remainTrans!=null){
            _remainTrans.GetComponent<Segment>().CheckMove(dir);
        }
        direction=Vector3.zero;
    }

    IEnumerator ILerpMove(Vector3 dir){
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

    /// <summary>
    /// The pet is pinned one unit above this block every frame, rather than sliding on its own.
    /// </summary>
    IEnumerator ILerpMove(Vector3 dir, Transform petTrans){
        Player.Instance.canMove=false;
        float percent=0;
        float sp=1/moveTime;
        Vector3 originalPos=transform.position;
        while(percent<1){
            percent+=Time.deltaTime*sp;
            transform.position=Vector3.Lerp(originalPos,originalPos+dir,percent);
            petTrans.position=transform.position+Vector3.up;
            yield return null;
        }
        Player.Instance.canMove=true;
    }

    public void CheckMoveSlide(){
        
    }

    /// <summary>
    /// Returns a code for the first collider idx units above, or below when idx is negative: 1 seg,
    /// 2 wall, 3 pet, 4 special. It returns 0 for nothing or any other tag.
    /// </summary>
    public virtual int CheckIfSegmentRemain(int idx){
        Collider[] col=Physics.OverlapSphere(transform.position+new Vector3(0,idx),0.1f);
        if(col.Length!=0){
            switch(col[0].tag){
                case "seg":{return 1;}
                case "wall":{return 2;}
                case "pet":{return 3;}
                case "special":{return 4;}
            }
        }
        return 0;
    }

    /// <summary>
    /// Below the block, a pet returns null. Otherwise a lone seg or pet collider is returned. Two
    /// or more overlaps give null.
    /// </summary>
    public virtual Transform CheckandGetRemainSegment(int idx){
        Collider[] col=Physics.OverlapSphere(transform.position+new Vector3(0,idx),0.1f);
        if(idx<0 && col.Length!=0 && col[0].tag=="pet"){
            return null;
        }
        if(col.Length==1){
            if(col[0].tag=="seg" || col[0].tag=="pet"){
                return col[0].transform;
            }
        }
        return null;
    }
}
