/*
 * Static event hub: each raise method invokes its event only if it has subscribers, so components
 * such as UIManager and EscUIManager react without references to the senders. Raising an event
 * with no subscribers does nothing.
 */
using System;
using UnityEngine;
public static class EventHandler
{
    public static event Action<string, Color, int> OnUpdateReminderText;
    /// <summary>
    /// whoIsTalking is passed on unchanged; UIManager uses it as an index into its speaker sprite
    /// list.
    /// </summary>
    public static void UpdateReminderText(string text,Color color ,int whoIsTalking)
    {
        if(OnUpdateReminderText != null)
        {
            OnUpdateReminderText(text, color, whoIsTalking);
        }
    }
    public static event Action OnHideReminderText;
    public static void HideReminderText()
    {
        if (OnHideReminderText != null)
        {
            OnHideReminderText();
        }
    }
    public static event Action<Sprite> OnUpdateControlSegSprite;
    public static void UpdateControlSegSprite(Sprite sprite)
    {
        if(OnUpdateControlSegSprite != null)
        {
            OnUpdateControlSegSprite(sprite);
        }
    }

    public static event Action OnSwitchCamera;
    public static void SwitchCamera()
    {
        if(OnSwitchCamera != null)
        {
            OnSwitchCamera();
        }
    }

    /// <summary>
    /// id identifies the grid cell that EscUIManager recolours.
    /// </summary>
    public static event Action<CollectionInfo, int> OnFindCollection;
    public static void FindCollection(CollectionInfo info, int id)
    {
        if(OnFindCollection != null)
        {
            OnFindCollection(info, id);
        }
    }
}
