/*
 * Enlarges the object by the factor size while the pointer is over it, then divides the same
 * factor back out on exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonEffect : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    public float size = 1.2f;
    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.localScale *= size;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale /= size;
    }
}
