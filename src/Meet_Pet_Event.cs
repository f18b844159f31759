/*
 * On the first "seg" entry, the trigger's collider is disabled. The pet is turned to face forward
 * and calls CheckMove forward six times, 0.5 seconds apart, about 3 seconds in all. Player control
 * is not touched. The scene object and this trigger are then destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Meet_Pet_Event : MonoBehaviour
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
            GetComponent<Collider>().enabled = false;
        }
    }

    IEnumerator Communication(float timeInterval)
    {
        pet.transform.rotation = Quaternion.LookRotation(Vector3.forward);

        for (int i = 0; i < 6; i++)
        {
            pet.CheckMove(Vector3.forward);
            yield return new WaitForSeconds(0.5f);
        }


        Destroy(targetScene);
        Destroy(gameObject);
    }

}
