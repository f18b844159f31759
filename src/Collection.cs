/*
 * Lets a segment pick up a collectible. Entering the trigger shows its description and outline.
 * Pressing E while in range marks the shared entry found, reports it to the escape menu and
 * destroys the object.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Collection : MonoBehaviour
{
    public Color remindTxtColor;
    public int collectionId;
    public Collection_ISO col_iso;
    [SerializeField]
    public CollectionInfo colInfo;
    bool inRange;
    Outline highlight;

    void Start(){
        // colInfo is read once from the shared asset at Start. Update writes isFound on the asset
        // entry itself.
        colInfo=col_iso.collections[collectionId];
        highlight=GetComponent<Outline>();
    }

    void Update(){
        if(inRange && Input.GetKeyDown(KeyCode.E)){
            EventHandler.HideReminderText();
            col_iso.collections[collectionId].isFound=true;
            EscUIManager.Instance.FindCollection(colInfo, collectionId);
            Destroy(gameObject);
        }
    }


    void OnTriggerEnter(Collider other){
        if(other.tag!="seg"){
            return;
        }
        EventHandler.UpdateReminderText(colInfo.description,remindTxtColor,3);
        inRange=true;
        highlight.enabled=true;
    }
    void OnTriggerExit(Collider other){
        EventHandler.HideReminderText();
        inRange=false;
        highlight.enabled=false;
    }
}
