using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part for the player: starts at MainMenu, carries out one command at a time
/// and tells what the screen shows. The tests drive the game through it too.
/// </summary>
public static class Host
{
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Application.LoadLevel("MainMenu");
        Engine.Frame();
    }

    /// <summary>The game scene's buttons that the game hides or turns off, by the messages they send.</summary>
    static readonly Dictionary<string, string> buttons = new Dictionary<string, string> {
        { "SlotMachine SpinSlotMachine", "SpinBtn" }, { "SlotMachine StopSlotMachine", "StopBtn" },
        { "SlotMachine OnInstruction", "InfoBtn" }, { "MenuController OnAutoSpin", "AutoSpinBtn" },
        { "MenuController onAutoSpin", "AutoSpinPanel" }, { "MenuController OnLine", "LineBtn" },
        { "MenuController OnBet", "BetBtn" }, { "GuiManager OnShowDoubleUpGamePlay", "DoubleUpBtn" },
        { "GuiManager OnTakeWin", "DoubleUpPanel" }, { "InstructionManager OnNext", "NextBtn" },
        { "InstructionManager OnPrevoius", "PreviousBtn" } };

    /// <summary>The panels that cover the slot machine's buttons while they are open.</summary>
    static readonly string[] overlays = { "InAppPanel", "InstructionPanel", "DoubleUpPanel", "OddOrEvenPanel", "PickCardPanel", "EggPanel" };

    /// <summary>
    /// "Script Method" sends the message to the active object carrying that script, "tap object"
    /// clicks on that object, "esc" presses Escape; each then runs a frame. "wait seconds" runs
    /// that much game time. Returns why a command was not carried out, or the errors that the
    /// game's scripts threw while it ran, or null.
    /// </summary>
    public static string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        command = string.Join(" ", words);
        float seconds;
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            Engine.Run(seconds);
            return Engine.TakeErrors();
        }
        if (words.Length == 1 && words[0] == "esc")
            Engine.PressKey(KeyCode.Escape);
        else
        {
            GameObject target = words.Length != 2 ? null : Engine.liveObjects.LastOrDefault(o => o.activeInHierarchy
                && (words[0] == "tap" ? o.name == words[1] : o.GetComponent(words[0]) != null));
            if (target == null) return "not understood: " + command;
            string button = Blocking(command);
            if (button != null) return "cannot be clicked now (" + button + "): " + command;
            if (words[0] == "tap")
                Engine.Click(target.transform.position);
            else
                target.SendMessage(words[1]);
        }
        Engine.Frame();
        return Engine.TakeErrors();
    }

    /// <summary>A click cannot reach a button that the game hides or whose collider it turns
    /// off, nor one that an open panel other than its own covers, nor the double-up panel while
    /// its top collider covers it.</summary>
    static string Blocking(string command)
    {
        foreach (KeyValuePair<string, string> button in buttons)
        {
            if (!command.StartsWith(button.Key)) continue;
            GameObject o = Find(button.Value);
            if (o == null) continue;
            if (!o.activeInHierarchy || (o.collider != null && !o.collider.enabled)) return button.Value;
            GameObject cover = overlays.Select(Find).FirstOrDefault(panel => panel != null && panel.activeInHierarchy && !Within(o, panel));
            if (cover != null) return cover.name;
        }
        GameObject top = Find("DoubleUpTopCollider");
        if ((command.StartsWith("CardManager ") || command == "GuiManager OnTakeWin") && top != null && top.activeInHierarchy)
            return top.name;
        return null;
    }

    static bool Within(GameObject o, GameObject panel)
    {
        for (Transform t = o.transform; !ReferenceEquals(t, null); t = t.parent)
            if (t.gameObject == panel) return true;
        return false;
    }

    static GameObject Find(string name)
    {
        return Engine.liveObjects.LastOrDefault(o => o.name == name);
    }

    public static string Screen()
    {
        List<GameObject> shown = Engine.liveObjects.Where(o => o.activeInHierarchy).ToList();
        List<string> lines = new List<string> { "scene: " + Engine.loadedLevelName };
        lines.Add("text: " + string.Join(" | ", shown.Select(o => o.GetComponent<tk2dTextMesh>())
            .Where(t => t != null && t.text != "").Select(t => t.name + ": " + t.text.Replace("\n", " / "))));
        if (Application.loadedLevel == 1 && SlotMachine.instance)
        {
            string[] rows = { "bottom", "middle", "top" };
            for (int row = 2; row >= 0; row--)
                lines.Add(rows[row] + ": " + string.Join(" ", SlotMachine.instance.allReel.Select(r =>
                    ((CONSTANT.OBJECT_TYPE)r.GetComponent<Reel>().objectList[row].GetComponent<ReelObject>().objectType).ToString())));
            if (LineManager.instance)
                lines.Add("lines shown: " + string.Join(" ", LineManager.instance.Lines.Where(l => l.activeInHierarchy).Select(l => l.name.Substring(4))));
            if (GuiManager.instance && GuiManager.instance.highScoreListAnchor.childCount > 0)
                lines.Add("line list: " + GuiManager.instance.highScoreListAnchor.childCount + " buttons");
            if (ProgressBar.instance) lines.Add("progress: " + ProgressBar.instance.ProgressBg.transform.localScale.x.ToString("0.###", CultureInfo.InvariantCulture));
            lines.Add("buttons: " + string.Join(" ", shown.Where(o => o.name.EndsWith("Btn") && (o.collider == null || o.collider.enabled)).Select(o => o.name)));
        }
        lines.Add("open: " + string.Join(" ", shown.Where(o => o.name.Contains("Panel") || o.name.Contains("Popup") || o.name.Contains("Page")).Select(o => o.name)));
        if (SoundManager.instance)
            lines.Add("music: " + SoundManager.instance.musicSource.clip?.name + (SoundManager.instance.musicSource.mute ? " (sound off)" : ""));
        return string.Join(Environment.NewLine, lines);
    }
}
