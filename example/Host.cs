using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The engine's part: runs frames, feeds typed commands as input, and shows the reminder panel.</summary>
public class Host
{
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        ["w"] = KeyCode.W, ["a"] = KeyCode.A, ["s"] = KeyCode.S, ["d"] = KeyCode.D,
        ["q"] = KeyCode.Q, ["e"] = KeyCode.E, ["f"] = KeyCode.F, ["esc"] = KeyCode.Escape,
    };
    readonly UIManager ui;
    string shown;

    public Host(UIManager ui) => this.ui = ui;

    public void Frame()
    {
        SceneManager.Step();
        Watch();
    }

    /// <summary>Runs frames until what was started has finished (at most 20 s of game time).</summary>
    public void Settle()
    {
        Frame();
        for (int i = 0; i < 1200 && SceneManager.busy && Time.timeScale > 0; i++) Frame();
    }

    public void Press(KeyCode key)
    {
        Input.PressKey(key);
        Settle();
    }

    public void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
    }

    void Watch()
    {
        string now = ui != null && ui.remindPanel.position == ui.targetPos ? $"{ui.whoIsTaklingImg.sprite?.name}: {ui.remindText.text}" : null;
        if (now == shown) return;
        Console.WriteLine(now == null ? "panel hides" : "panel shows " + now);
        shown = now;
    }

    static GameObject Find(string name) => SceneManager.GetActiveObjects().FirstOrDefault(o => o.name == name);

    /// <summary>Runs one command line; false when it is not understood.</summary>
    public bool Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.Length == 0 ? "" : words[0])
        {
            case var key when keys.ContainsKey(key) && words.Length == 1:
                Press(keys[key]);
                return true;
            case "hold" when words.Length == 3 && (words[1] == "up" || words[1] == "down"):
                var arrow = words[1] == "up" ? KeyCode.UpArrow : KeyCode.DownArrow;
                Input.HoldKey(arrow, true);
                for (int i = 0; i < Number(2); i++) Frame();
                Input.HoldKey(arrow, false);
                return true;
            case "drag" when words.Length == 3:
                Input.DragMouse(Number(1), Number(2));
                Frame();
                return true;
            case "release":
                Input.ReleaseMouse();
                Frame();
                return true;
            case "hover" when words.Length == 2 && Find(words[1]) != null:
                Find(words[1]).GetComponent<IPointerEnterHandler>()?.OnPointerEnter(new PointerEventData());
                return true;
            case "leave" when words.Length == 2 && Find(words[1]) != null:
                Find(words[1]).GetComponent<IPointerExitHandler>()?.OnPointerExit(new PointerEventData());
                return true;
            case "click" when words.Length == 2 && Find(words[1])?.GetComponent<Button>() != null:
                Find(words[1]).GetComponent<Button>().onClick.Invoke();
                Settle();
                return true;
            case "wait" when words.Length == 2:
                Wait(Number(1));
                return true;
            case "look":
                Look();
                return true;
        }
        return false;
    }

    static void Look()
    {
        int motion = Shader.PropertyToID("_MotionAmount");
        foreach (var o in SceneManager.GetActiveObjects())
        {
            var t = o.transform;
            var line = $"{o.name} [{o.tag}] {t.position}";
            if (t.localEulerAngles != Vector3.zero) line += " angles " + t.localEulerAngles;
            if (t.localScale != Vector3.one) line += " scale " + t.localScale;
            if (o.GetComponent<Text>() is Text text) line += $" text \"{text.text}\"";
            if (o.GetComponent<Image>() is Image image) line += $" image {image.sprite?.name} {image.color}";
            if (o.GetComponent<Renderer>()?.material is Material m)
            {
                if (m.color.a != 1) line += " alpha " + m.color.a;
                if (m.GetFloat(motion) != 0) line += " _MotionAmount " + m.GetFloat(motion);
            }
            if (o.GetComponent<Outline>()?.enabled == true) line += " outline on";
            Console.WriteLine(line);
        }
        Console.WriteLine($"time scale {Time.timeScale}; controlling {Player.Instance.controlSeg?.name}");
    }
}
