/*
 * Each frame, traces a line from this object to the block the player currently controls, and fades
 * whatever wall is hit first to half opacity. The last faded wall is kept in last_obj so it can be
 * restored. It gets full opacity back when another wall becomes the blocker, or when nothing
 * tagged "wall" is hit first.
 */
using UnityEngine;

public class CameraBlock : MonoBehaviour
{
    public GameObject player;
    public GameObject last_obj;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // This is re-read every frame so the line follows whichever segment is controlled after a
        // switch.
        player = Player.Instance.controlSeg.gameObject;

        Debug.DrawLine(player.transform.position, transform.position, Color.red);
        RaycastHit hit;

        // Linecast reports only the first collider along the line, so a wall behind some other
        // object does not trigger a fade.
        if (Physics.Linecast(transform.position, player.transform.position, out hit) && hit.collider.tag == "wall")
        {
            // The previous wall is restored before being replaced. If the same wall is hit again,
            // it goes to alpha 1 and back to 0.5 within one frame, so it stays faded.
            if(last_obj != null)
            {
                if(last_obj.GetComponent<Renderer>() != null)
                {
                    Material[] mats = last_obj.GetComponent<Renderer>().materials;
                    for (int i = 0; i < mats.Length; i++)
                    {
                        Color OriginalColor = mats[i].color;
                        OriginalColor.a = 1f;
                        mats[i].SetColor("_Color", OriginalColor);
                    }
                }
            }
            // Only the latest wall is remembered, so at most one wall is faded at a time.
            last_obj = hit.collider.gameObject;
            if (last_obj.GetComponent<Renderer>() != null)
            {
                Material[] mats = last_obj.GetComponent<Renderer>().materials;
                if (mats == null) return;
                for (int i = 0; i < mats.Length; i++)
                {
                    Color OriginalColor = mats[i].color;
                    OriginalColor.a = 0.5f;
                    mats[i].SetColor("_Color", OriginalColor);
                }
            }
        }
        else
        {
            // No wall lies between the camera and the block, so the last faded wall gets full
            // opacity back.
            if(last_obj != null && last_obj.GetComponent<Renderer>() != null)
            {
                Material[] mats = last_obj.GetComponent<Renderer>().materials;
                for (int i = 0; i < mats.Length; i++)
                {
                    Color OriginalColor = mats[i].color;
                    OriginalColor.a = 1f;
                    mats[i].SetColor("_Color", OriginalColor);
                }
            }
        }
    }
}
