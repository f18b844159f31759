/*
 * Swings the object about its local X axis by flyHeight degrees times the sine of flyT times
 * elapsed time.
 */
using UnityEngine;

public class QiuQian : MonoBehaviour
{
    public float time;
    public float flyHeight=20f;
    public float flyT=2f;
    Vector3 originalAngles;

    void Start(){
        originalAngles=transform.localEulerAngles;
    }
    void Update()
    {
        time+=Time.deltaTime;
        transform.localEulerAngles=originalAngles+new Vector3(flyHeight*Mathf.Sin(flyT*time),0,0);
    }
}
