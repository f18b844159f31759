/*
 * Base component that carries a Dialogue_ISO; its trigger handler is virtual and empty.
 */
using UnityEngine;

public class Event_Base : MonoBehaviour
{
    public Dialogue_ISO iso;
    virtual public void OnTriggerEnter(Collider other)
    {
    }

}
