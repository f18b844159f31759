/*
 * Reads the keyboard each frame and drives the segment stack. Q cycles the controlled segment.
 * WASD turns the stack and asks the controlled segment to move. E spawns a bubble sized to the
 * stack, and F fires the controlled segment's bullet. One persistent instance is exposed through
 * Instance, so other components can toggle canMove and canControl, which gate all input except
 * shooting. RotateWholeBody refreshes bodyTransforms and controlHeight, which the ground probes
 * and the bubble choice read.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    public static Player Instance {get; private set;}
    public Transform playerHolder;
    public Segment controlSeg;
    public List<int> canControlSegmentId = new List<int>();
    public int controlSegId=-1;
    public List<Segment> body = new List<Segment>();
    public Vector3 currentDirection;
    public int segmentTotalNum;
    public bool canControl;
    [Header("泡泡生成器！")]
    public bool canUseBubbleGenerator;
    public bool canMove = true;
    public bool canChangeSeg = true;
    public List<Transform> bodyTransforms;
    public int controlHeight;
    public GameObject lastBubble;
    public List<GameObject> bubblePrefebs;

    [Header("枪")]
    public bool canUseGun;
    public float shootInterval=1;
    float nextShoot;
    public Vector3 direction;


    void Awake()
    {
        // The first instance survives scene loads. Any later copy destroys itself, so Instance
        // keeps the original.
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else {
            Destroy(gameObject);
        }
    }
    void Start()
    {
        // Ids are reset to list positions, so body[id] finds a segment by id everywhere below.
        segmentTotalNum=body.Count;
        for(int i=0;i<segmentTotalNum;i++){
            body[i].id=i;
        }
        SetCanControlIdList();
        // An empty list throws here, so at least one segment must qualify at Start.
        controlSegId=canControlSegmentId[0];
        controlSeg=body[controlSegId];
        controlSeg.controlReminder.SetActive(true);
        EventHandler.UpdateControlSegSprite(controlSeg.UIsprite);
    }

    void Update(){
        // Shooting runs before the movement gates, so it works even while canMove or canControl is
        // false. nextShoot spaces shots by shootInterval seconds.
        if(canUseGun && Input.GetKeyDown(KeyCode.F) && Time.time >nextShoot ){
            nextShoot=Time.time+shootInterval;
            GameObject _bullet=Instantiate(controlSeg.bullet,controlSeg.transform.position+direction,Quaternion.identity);
            _bullet.GetComponent<Rigidbody>().velocity=direction*5;
        }
        if(!canMove || !canControl){
            return;
        }
        if(canChangeSeg && Input.GetKeyDown(KeyCode.Q)){
            //cycle canControlSegmentId[0]=last Id[Count]
            SetCanControlIdList();
            controlSeg.controlReminder.SetActive(false);
            canControlSegmentId.Add(controlSegId);
            canControlSegmentId.RemoveAt(0);
            controlSegId=canControlSegmentId[0];
            controlSeg=body[controlSegId];
            controlSeg.controlReminder.SetActive(true);
            EventHandler.UpdateControlSegSprite(controlSeg.UIsprite);
            EventHandler.SwitchCamera();
        }
        //bubble_gen
        if(canControl && canUseBubbleGenerator && Input.GetKeyDown(KeyCode.E)){
            // Refreshing first makes the last bodyTransforms entry the lowest piece found under
            // the controlled segment. It also sets controlHeight, which picks the prefab: a
            // 2-piece stack uses bubblePrefebs[1].
            RotateWholeBody(direction);
            // The previous bubble is destroyed even when the new spot is blocked.
            Destroy(lastBubble);
            if(Physics.OverlapSphere(bodyTransforms[bodyTransforms.Count-1].position+direction,0.45f).Length!=0){
                return;
            }
            print("泡泡时间！");
            lastBubble=Instantiate(bubblePrefebs[controlHeight-1],bodyTransforms[bodyTransforms.Count-1].position+direction,Quaternion.identity);
        }

        //move
        if(Input.GetKeyDown(KeyCode.W)){
            direction=Vector3.forward;
            // A segment probes controlHeight-0.5 below the target cell. With controlHeight 3 that
            // is 2.5 down. With nothing there, the key only turns the stack.
            if(controlSeg.tag=="seg"){
                RotateWholeBody(Vector3.forward);//rot
                if( Physics.OverlapSphere(controlSeg.transform.position+Vector3.forward-new Vector3(0,controlHeight-0.5f,0),0.3f).Length==0){
                    return;
                }
            }else if(controlSeg.tag=="pet"){
                controlSeg.transform.rotation=Quaternion.LookRotation(Vector3.forward);
                if( Physics.OverlapSphere(controlSeg.transform.position+Vector3.forward+new Vector3(0,-1.5f,0),0.1f).Length==0){
                    return;
                }
            }
            controlSeg.CheckMove(Vector3.forward);
            return;
        }
        
        if(Input.GetKeyDown(KeyCode.S)){
            direction=Vector3.back;
            if(controlSeg.tag=="seg"){
                RotateWholeBody(Vector3.back);
                if( Physics.OverlapSphere(controlSeg.transform.position+Vector3.back-new Vector3(0,controlHeight-0.5f,0),0.3f).Length==0){
                    return;
                }
            }else if(controlSeg.tag=="pet"){
                controlSeg.transform.rotation=Quaternion.LookRotation(Vector3.back);
                if( Physics.OverlapSphere(controlSeg.transform.position+Vector3.back+new Vector3(0,-1.5f,0),0.1f).Length==0){
                    return;
                }
            }
            controlSeg.CheckMove(Vector3.back);
            return;
        }
        
        if(Input.GetKeyDown(KeyCode.A)){
            direction=Vector3.left;
            if(controlSeg.tag=="seg"){
                RotateWholeBody(Vector3.left);
                if( Physics.OverlapSphere(controlSeg.transform.position+Vector3.left-new Vector3(0,controlHeight-0.5f,0),0.3f).Length==0){
                    return;
                }
            }else{
                controlSeg.transform.rotation=Quaternion.LookRotation(Vector3.left);
                if( Physics.OverlapSphere(controlSeg.transform.position+Vector3.left+new Vector3(0,-1.5f,0),0.1f).Length==0){
                    return;
                }
            }
            controlSeg.CheckMove(Vector3.left);
            return;
        }
        
        if(Input.GetKeyDown(KeyCode.D)){
            direction=Vector3.right;
            if(controlSeg.tag=="seg"){
                RotateWholeBody(Vector3.right);//rot
                if( Physics.OverlapSphere(controlSeg.transform.position+Vector3.right-new Vector3(0,controlHeight-0.5f,0),0.3f).Length==0){
                    return;
                }
            }else{
                controlSeg.transform.rotation=Quaternion.LookRotation(Vector3.right);
                if( Physics.OverlapSphere(controlSeg.transform.position+Vector3.right+new Vector3(0,-1.5f,0),0.1f).Length==0){
                    return;
                }
            }
            controlSeg.CheckMove(Vector3.right);
            return;
        }
    }

    /// <summary>
    /// Adds each pet, and each segment whose cell above is empty (0) or holds a pet (3). Removes
    /// segments with another segment on top (1), so only stack tops stay selectable. Other results
    /// leave the list unchanged. Contains(i) matches body[i].id because Start set each id to its
    /// index.
    /// </summary>
    public void SetCanControlIdList(){
        for(int i=0;i<body.Count;i++){
            if(body[i].id!=controlSegId){
                if(body[i].tag=="pet" && !canControlSegmentId.Contains(i)){
                    canControlSegmentId.Add(body[i].id);
                }else{
                    if(body[i].CheckIfSegmentRemain(1)==0 || body[i].CheckIfSegmentRemain(1)==3){
                        if(!canControlSegmentId.Contains(i)){
                            canControlSegmentId.Add(body[i].id);
                        }
                    }
                    if(body[i].CheckIfSegmentRemain(1)==1){
                        if(canControlSegmentId.Contains(i)){
                            canControlSegmentId.Remove(body[i].id);
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Turns the controlled segment and each segment found below it toward dir, collecting them
    /// into bodyTransforms. Each offset down to segmentTotalNum is probed on its own. A pet below
    /// gives null and is skipped.
    /// </summary>
    public void RotateWholeBody(Vector3 dir){
        controlSeg.transform.rotation=Quaternion.LookRotation(dir);//rot
        bodyTransforms.Clear();
        bodyTransforms.Add(controlSeg.transform);
        for(int i=-1;i>=-segmentTotalNum;i--){
            Transform _newTrans=controlSeg.CheckandGetRemainSegment(i);
            if(_newTrans!=null){
                bodyTransforms.Add(_newTrans);
                _newTrans.rotation=Quaternion.LookRotation(dir);//rot
            }
        }
        controlHeight=bodyTransforms.Count;
    }
}
