/*
 * Drives the HUD: it listens to EventHandler to show or hide a reminder panel with a speaker
 * portrait and to swap the control segment sprite, and Escape toggles pause along with a sliding
 * panel. Showing and hiding snap the reminder panel between targetPos on screen and outScreenPos
 * off it. Subscriptions are added in OnEnable and removed in OnDisable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public Image controlSegSprite;
    public List<Sprite> spriteDic = new List<Sprite>();

    [Header("Reminder")]
    public float showTime;
    public Text remindText;
    public Transform remindPanel;
    public Image whoIsTaklingImg;
    public Vector3 targetPos, outScreenPos;

    [Header("Esc")]
    public Transform EscPanel;
    public Vector3 escOffsetHeight;
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) && Player.Instance.canControl)
        {
            // Flips between 1 and 0 when timeScale is one of those, pausing or resuming the game.
            Time.timeScale = 1 - Time.timeScale;
            // Moving by the offset and then negating it makes presses alternate: with (0,500,0)
            // the first press lowers the panel 500 units and the next raises it back.
            EscPanel.position -= escOffsetHeight;
            escOffsetHeight = -escOffsetHeight;
        }
    }
    public void UpdateReminderText(string text, Color color, int whoIsTalking)
    {
        remindText.text = text;
        remindText.color = color;
        // whoIsTalking must be a valid index into spriteDic.
        whoIsTaklingImg.sprite = spriteDic[whoIsTalking];
        remindPanel.position = targetPos;
    }
    public void HideReminderText()
    {
        remindPanel.position = outScreenPos;
    }
    public void UpdateControlSegSprite(Sprite sprite)
    {
        controlSegSprite.sprite = sprite;
    }
    IEnumerator LerpShowUp(Transform panel)
    {
        float percent = 0;
        float fadeSpeed = 1f / showTime;
        while (percent < 1)
        {
            // Advances by deltaTime/showTime, so with showTime 0.5 fadeSpeed is 2 and percent
            // reaches 1 after about 30 frames at 60 fps. Scaled time stalls the slide while
            // timeScale is 0, and Vector3.Lerp clamps percent so the last step lands on the end
            // point.
            percent += Time.deltaTime * fadeSpeed;
            panel.position = Vector3.Lerp(outScreenPos, targetPos, percent);
            yield return null;
        }
    }
    IEnumerator LerpDisappear(Transform panel)
    {
        float percent = 0;
        float fadeSpeed = 1f / showTime;
        while (percent < 1)
        {
            percent += Time.deltaTime * fadeSpeed;
            panel.position = Vector3.Lerp(targetPos, outScreenPos, percent);
            yield return null;
        }
    }
    private void OnEnable()
    {
        EventHandler.OnUpdateReminderText += UpdateReminderText;
        EventHandler.OnUpdateControlSegSprite += UpdateControlSegSprite;
        EventHandler.OnHideReminderText += HideReminderText;
    }

    private void OnDisable()
    {
        EventHandler.OnUpdateReminderText -= UpdateReminderText;
        EventHandler.OnUpdateControlSegSprite -= UpdateControlSegSprite;
        EventHandler.OnHideReminderText -= HideReminderText;
    }
}
