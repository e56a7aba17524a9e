/*
 * Runs the game headless and turns text commands into simulated input, stepping the engine by
 * fixed 1/30 s frames after each one. Start parses the command line, points Application and Scenes
 * at the save and data folders, registers scenes and prefabs, loads the first scene and steps two
 * frames. Run replaces the shared output buffer, dispatches on the first word and returns whatever
 * Print appended, so each call returns only its own output. Show describes the current screen by
 * walking GuiMgr's children, the dialog and notice roots, the field characters and the engine's
 * GUI lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The engine player's part: boots the first scene and runs typed commands, one or more frames
/// each. Start and Run let tests drive the game in-process (after Engine.Reset()).
/// </summary>
public static class Game
{
    /// <summary>
    /// Wait converts seconds to frames with this value: wait 1 gives ceil(1 / 0.0333) = 30 frames,
    /// and wait 0.05 gives ceil(1.5) = 2 frames.
    /// </summary>
    const float FRAME = 1f / 30f;
    /// <summary>
    /// Holds the output of one Run; it is null until the first Run, so Print is only reached from
    /// inside Run.
    /// </summary>
    static StringBuilder s_out;
    /// <summary>
    /// Holds the last argument that is not an option; Start clears it first so a value from an
    /// earlier Start does not remain.
    /// </summary>
    public static string Script;

    public static void Start(string[] args)
    {
        // By default, saves go to a folder named save relative to the working directory and data
        // to Data beside the executable.
        string save = "save", data = Path.Combine(AppContext.BaseDirectory, "Data");
        SystemLanguage lang = SystemLanguage.English;
        bool tool = false;
        Script = null;
        // Each value option takes the following argument through ++i, and any other argument
        // becomes Script, so when there are several, the last one wins.
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--save") save = args[++i];
            else if (args[i] == "--lang") lang = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[++i], true);
            else if (args[i] == "--tool") tool = true;
            else Script = args[i];
        }

        // The folder is created before persistentDataPath is set to its full path, so anything
        // saving there finds it already present.
        Directory.CreateDirectory(save);
        Application.persistentDataPath = Path.GetFullPath(save);
        Application.systemLanguage = lang;
        Application.platform = RuntimePlatform.Android;
        Scenes.DataDir = data;
        Scenes.ToolMode = tool;
        Scenes.Register();
        Prefabs.Register();

        // The two frames after loading let the first scene's startup run before Start returns.
        Application.LoadLevel("Start");
        Frames(2);
    }

    static void Frames(int n)
    {
        // Math.Max makes a zero or negative count still step one frame; for example, wait 0
        // advances exactly one frame.
        for (int i = 0; i < Math.Max(1, n); i++)
            Engine.Frame(FRAME);
    }

    /// <summary>Runs one command and returns what it printed.</summary>
    public static string Run(string command)
    {
        s_out = new StringBuilder();
        // Splits on whitespace into at most four words, so the fourth keeps any spaces after it:
        // tap btn Method a b gives arg "a b".
        string[] w = command.Trim().Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // Empty input falls through to the single frame step below.
            if (w.Length == 0) { }
            else if (w[0] == "tap" && w.Length > 1) Tap(w[1], w.Length > 2 ? w[2] : null, w.Length > 3 ? w[3] : null);
            else if (w[0] == "key" && w.Length > 1) Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
            else if (w[0] == "click" && w.Length > 2)
                Engine.MouseDown(new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0f));
            else if (w[0] == "gui" && w.Length > 1) Engine.PressGuiButton(command.Trim().Substring(3).Trim());
            else if (w[0] == "wait" && w.Length > 1)
            {
                // Wait returns early, so it advances only its own frames and skips the extra frame
                // that the other commands get.
                Frames((int)Math.Ceiling(float.Parse(w[1], CultureInfo.InvariantCulture) / FRAME));
                return s_out.ToString();
            }
            else if (w[0] == "show") { Frames(1); Show(); return s_out.ToString(); }
            else if (w[0] == "quit") return "";
            else Print("unknown command: " + command.Trim());
            // Every command except wait, show and quit, including an empty or unknown one, steps
            // exactly one frame after it acts.
            Frames(1);
        }
        catch (Exception e)
        {
            // A reflection call wraps the error raised inside it, so the inner message is printed
            // when there is one; a failing command also skips its frame step.
            Print("error: " + (e.InnerException ?? e).Message);
        }
        return s_out.ToString();
    }

    static void Print(string line)
    {
        s_out.Append(line).Append('\n');
    }

    /// <summary>The last active object in hierarchy order with that name ("parent/name" narrows it).</summary>
    static GameObject FindActive(string name)
    {
        // The path is matched from its last part upward through the parents, so a/b finds any b
        // whose direct parent is a, at any depth.
        string[] path = name.Split('/');
        GameObject found = null;
        foreach (GameObject root in Engine.RootObjects())
            foreach (Transform tf in root.GetComponentsInChildren<Transform>())
            {
                Transform t = tf;
                int i = path.Length - 1;
                // Walks up one parent per path part for as long as the names match; i below zero
                // means every part matched.
                while (i >= 0 && t != null && t.name == path[i]) { t = t.parent; i--; }
                // Later matches overwrite found, which is why the last match in hierarchy order is
                // returned. GetComponentsInChildren without includeInactive leaves out inactive
                // objects.
                if (i < 0) found = tf.gameObject;
            }
        return found;
    }

    static void Tap(string name, string method, string arg)
    {
        GameObject go = FindActive(name);
        if (go == null) { Print("no active object named " + name); return; }
        // A tap honours the UI input flag and is refused with a message while input is disabled.
        if (!UICamera.s_b_input_enable) { Print("input is disabled: tap " + name + " refused"); return; }
        // Without a method name, the tap is sent through UICamera as an ordinary OnClick
        // notification.
        if (method == null) { UICamera.Notify(go, "OnClick", null); return; }

        // The first component that declares the method, public or not, decides the parameter type;
        // SendMessage then reaches every component on the object that has a method of that name.
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo mi = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (mi == null) continue;
            ParameterInfo[] ps = mi.GetParameters();
            // A parameterless method, or a tap with no argument, is sent without a value.
            if (ps.Length == 0 || arg == null) go.SendMessage(method);
            else go.SendMessage(method, Parse(arg, ps[0].ParameterType));
            return;
        }
        Print(name + " has no method " + method);
    }

    static object Parse(string s, Type t)
    {
        // Enums are parsed by name, ignoring case; other types go through ChangeType with the
        // invariant culture, so "1.5" becomes 1.5f.
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (t == typeof(string)) return s;
        return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    static void Show()
    {
        GameStateMgr gsm = UnityEngine.Object.FindObjectOfType<GameStateMgr>();
        Print("state: " + (gsm != null ? gsm.CurState.ToString() : "-"));
        GuiMgr gm = UnityEngine.Object.FindObjectOfType<GuiMgr>();
        if (gm != null)
        {
            // A black screen with alpha above zero is the loading cover, and it is reported
            // instead of being listed as a panel.
            if (gm.m_modal_black_screen.GetComponent<UITexture>().alpha > 0f) Print("(loading screen)");
            // Only direct children of GuiMgr that are themselves active are listed, and names
            // starting with pnl_ are tagged as panels.
            foreach (Transform tf in gm.transform)
                if (tf.gameObject.activeSelf && tf.gameObject != gm.m_modal_black_screen)
                    Widget(tf.name.StartsWith("pnl_") ? "panel " : "", tf.gameObject);
        }
        foreach (GameObject root in Engine.RootObjects())
        {
            // Dialogs and notices hang under their own root objects, which are recognised by their
            // manager component.
            if (root.GetComponent<PopupDlgMgr>() == null && root.GetComponent<NoticeMgr>() == null) continue;
            foreach (Transform tf in root.transform)
                if (tf.gameObject.activeInHierarchy) Widget(root.GetComponent<PopupDlgMgr>() != null ? "dialog " : "notice ", tf.gameObject);
        }
        FieldCharacterMgr fcm = UnityEngine.Object.FindObjectOfType<FieldCharacterMgr>();
        if (fcm != null)
        {
            // Allies and enemies are joined in a copy, so the manager's lists are left unchanged;
            // destroyed entries test false and are skipped.
            var l = new List<GameObject>(fcm.m_l_active_aliies);
            l.AddRange(fcm.m_l_active_enemies);
            foreach (GameObject c in l)
            {
                FieldCharacterSystem fcs = c ? c.GetComponent<FieldCharacterSystem>() : null;
                if (fcs != null) Print("field " + fcs.m_role + " " + fcs.m_name + " lv" + fcs.m_n_lv + " hp " + fcs.m_n_hp);
            }
        }
        TestMap tm = UnityEngine.Object.FindObjectOfType<TestMap>();
        if (tm != null) Print("test map: " + (tm.m_go_map ? tm.m_go_map.name : "none"));
        foreach (string g in Engine.GuiLines) Print("gui " + g);
    }

    static void Widget(string kind, GameObject go)
    {
        var texts = new List<string>();
        foreach (UILabel lbl in go.GetComponentsInChildren<UILabel>())
        {
            // Labels that are fully faded or have no text are left out.
            if (lbl.finalAlpha <= 0f || string.IsNullOrEmpty(lbl.text)) continue;
            UIButton btn = NGUITools.FindInParents<UIButton>(lbl.transform);
            UIToggle tgl = NGUITools.FindInParents<UIToggle>(lbl.transform);
            string t = tgl != null && tgl.value ? "[x] " + lbl.text : lbl.text;
            Component w = btn != null ? (Component)btn : tgl;
            // The widget's name is appended only when it differs from the shown text, so the label
            // Play under btn_play prints "Play <btn_play>".
            if (w != null && w.name != lbl.text) t += " <" + w.name + ">";
            texts.Add(btn != null && !btn.isEnabled ? t + " (off)" : t);
        }
        // Children with no kind that show no text are dropped, while panels, dialogs and notices
        // are printed even when empty.
        if (kind == "" && texts.Count == 0) return;
        Print(kind + go.name + (texts.Count > 0 ? ": " + string.Join(" | ", texts) : ""));
    }
}
