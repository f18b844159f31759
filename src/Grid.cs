/*
 * One collection cell shows its entry's sprite, blacked out until found, and on request writes the
 * entry's description, or a placeholder, into the shared menu text.
 */
using UnityEngine;
using UnityEngine.UI;
public class Grid : MonoBehaviour
{
    public CollectionInfo info;
    public Button button;
    public Image img;
    private void Awake()
    {
        button = GetComponent<Button>();
        img = GetComponent<Image>();
    }
    /// <summary>
    /// info is assigned in EscUIManager.Awake, which has to run before this Start reads it.
    /// </summary>
    private void Start()
    {
        img.sprite = info.foundSprite;
        if (!info.isFound) img.color = Color.black;
    }
    public void ShowDescription()
    {
        if (info.isFound) EscUIManager.Instance.description.text = info.description;
        else EscUIManager.Instance.description.text = "？？？";
    }
}
