/*
 * Holds references to a camera and a title object; Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class StartMenu : MonoBehaviour
{
    public Camera cam;
    public GameObject title;
    void Update()
    {
        
    }
}
