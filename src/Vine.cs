/*
 * An obstacle that outlines itself when a collider tagged seg with Segment id 0 enters its
 * trigger. Pressing E in range while the player can control hides the reminder and destroys it.
 */
using UnityEngine;

public class Vine : MonoBehaviour
{
    Outline outline;
    bool inRange;
    private void Start()
    {
        outline = GetComponent<Outline>();
    }
    private void Update()
    {
        if (inRange && Input.GetKeyDown(KeyCode.E) && Player.Instance.canControl)
        {
            EventHandler.HideReminderText();
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // The tag is checked first, so GetComponent runs only on seg colliders.
        if (other.tag != "seg" || other.GetComponent<Segment>().id != 0) return;
        inRange = true;
        outline.enabled = true;
    }
    private void OnTriggerExit(Collider other)
    {
        // Any collider leaving clears the state, even one that never set it.
        inRange = false;
        outline.enabled = false;
    }
}
