/*
 * Keeps the parent pivot on the controlled segment every frame. While the right mouse button is
 * held, mouse movement turns the camera. When the button is released, the camera snaps back to its
 * starting local angles. SwitchCamera is subscribed to EventHandler.OnSwitchCamera only while
 * enabled. It glides the pivot to the newly controlled segment over switchTime and blocks segment
 * changes until the glide ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public float switchTime = 0.2f;

    public Transform target;
    public float sensitivityHor;
    public float sensitivityVert;

    public float minimumVert;
    public float maximumVert;

    private Vector3 originalAngles;

    private float rotationX = 0;
    private float rotationY = 0;

    /// <summary>
    /// False while a switch glide is running, so a second switch event during the glide is ignored.
    /// </summary>
    private bool canMove = true;
    // Start is called before the first frame update
    void Start()
    {
        target = transform.parent.transform;
        originalAngles = transform.localEulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        //mouse camera rotation
        target.position = Player.Instance.controlSeg.transform.position;


        if (Input.GetMouseButton(1))
        {
            // Yaw builds on the current local y angle. Pitch is kept in rotationX and clamped, and
            // it is not reset on release, so the next drag resumes from the last pitch.
            rotationY = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityHor;

            rotationX -= Input.GetAxis("Mouse Y") * sensitivityVert;
            rotationX = Mathf.Clamp(rotationX, minimumVert, maximumVert);

            transform.localEulerAngles = new Vector3(rotationX, rotationY, 0);
        }

        if(Input.GetMouseButtonUp(1))
        {
            transform.localEulerAngles = originalAngles;
        }
    }

    public void SwitchCamera()
    {
        if (canMove)
            StartCoroutine(ISwitchCamera());
    }

    IEnumerator ISwitchCamera()
    {
        Player.Instance.canChangeSeg = false;
        canMove = false;

        float percent = 0;
        // With switchTime 0.2, fadeSpeed is 5, so at 60 fps the glide takes about 12 frames.
        // Vector3.Lerp clamps percent values past 1 to the end point.
        float fadeSpeed = 1 / switchTime;
        Vector3 originalPos = target.position;

        //transition
        while (percent < 1)
        {
            percent += Time.deltaTime * fadeSpeed;
            // Update also snaps the pivot to the segment each frame. Coroutines resume after
            // Update, so this lerped position is the one that holds for the frame.
            target.position = Vector3.Lerp(originalPos, Player.Instance.controlSeg.transform.position, percent);

            yield return null;
        }

        canMove = true;
        Player.Instance.canChangeSeg = true;
    }

    void OnEnable()
    {
        EventHandler.OnSwitchCamera += SwitchCamera;
    }
    void OnDisable()
    {
        EventHandler.OnSwitchCamera -= SwitchCamera;
    }
}
