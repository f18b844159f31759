/*
 * Destroys block and the bullet when a bullet whose id equals targetId enters. Other colliders and
 * ids are ignored.
 */
using UnityEngine;

public class Receiver : MonoBehaviour
{
    public int targetId;
    public GameObject block;
    Rigidbody rb;

    void Start()
    {
        
    }

    void OnTriggerEnter(Collider other){
        print(other.name);
        if(other.tag!="bullet"){
            return;
        }
        if(other.GetComponent<Bullet>().id!=targetId){
            return;
        }
        Destroy(block);
        Destroy(other.gameObject);
    }
}
