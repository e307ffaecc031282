// The example host: does the engine's part. It builds a level, runs the frame loop at a fixed
// step, loads the level a script asks for, and feeds the input typed on standard input.
//
// Each line: the keys, buttons and axes held, then how many frames (default 1), e.g.
//   return            press Return for one frame
//   Vertical=1 h k 90 walk forward holding both children's hands for 90 frames
//   f                 the interaction key
//   A Start Back X    controller buttons ("Controller A Button" ...); LB, RB the bumpers
// Axis names use _ for spaces (Camera_Horizontal=0.5). An empty line runs one idle frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Program
{
    public static int Level;

    public static int Main(string[] args)
    {
        PlayerPrefs.UseFile(Path.Combine(AppContext.BaseDirectory, "game.prefs"));
        Start(0);
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null && !Engine.QuitRequested)
        {
            int frames;
            List<string> held;
            Dictionary<string, float> axes;
            Parse(line, out held, out axes, out frames);
            for (int i = 0; i < frames && !Engine.QuitRequested; i++) Frame(held, axes);
            Console.WriteLine("> " + line.Trim());
            Console.WriteLine(Status());
        }
        if (Engine.QuitRequested) Console.WriteLine("Application.Quit: the game ends.");
        return 0;
    }

    public static void Start(object level)
    {
        Levels.Load(level);
        Level = level is string ? 1 : (int)level;
    }

    /// <summary>One frame with the given input; a level that a script asked for is built after it.</summary>
    public static void Frame(IEnumerable<string> held, IDictionary<string, float> axes)
    {
        Input.SetHeld(held, axes);
        Engine.Step();
        if (Engine.RequestedLevel != null) Start(Engine.RequestedLevel);
    }

    static readonly Dictionary<string, string> s_buttons = new Dictionary<string, string>
    {
        { "a", "Controller A Button" }, { "b", "Controller B Button" }, { "x", "Controller X Button" },
        { "start", "Controller Start Button" }, { "back", "Controller Back Button" },
        { "lb", "Controller LeftBumper Button" }, { "rb", "Controller RightBumper Button" },
    };

    public static void Parse(string line, out List<string> held, out Dictionary<string, float> axes, out int frames)
    {
        held = new List<string>();
        axes = new Dictionary<string, float>();
        frames = 1;
        foreach (string token in line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
        {
            int n;
            int eq = token.IndexOf('=');
            if (eq > 0) axes[token.Substring(0, eq).Replace('_', ' ')] = float.Parse(token.Substring(eq + 1), CultureInfo.InvariantCulture);
            else if (int.TryParse(token, out n)) frames = n;
            else if (token.Length > 1 && s_buttons.ContainsKey(token.ToLowerInvariant()) && char.IsUpper(token[0])) held.Add(s_buttons[token.ToLowerInvariant()]);
            else if (token == "A" || token == "B" || token == "X") held.Add(s_buttons[token.ToLowerInvariant()]);
            else held.Add(token.ToLowerInvariant());
        }
    }

    static string V(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", v.x, v.y, v.z); }

    /// <summary>What the player would see: level, characters, puzzles, save, and what OnGUI drew.</summary>
    public static string Status()
    {
        StringBuilder s = new StringBuilder();
        s.AppendFormat("frame {0} level {1}{2}\n", Engine.Frame, Level, Time.timeScale == 0 ? " (paused)" : "");
        GameObject camera = GameObject.FindWithTag("MainCamera");
        s_MenuController menu = camera != null ? camera.GetComponent<s_MenuController>() : null;
        if (menu != null)
        {
            s_MenuIntroInputTrigger intro = GameObject.Find("Intro Input").GetComponent<s_MenuIntroInputTrigger>();
            s.AppendFormat("  menu: {0} intro={1} input {2}, selection {3} / {4}, camera option {5}\n", menu.m_CurrentMenu,
                menu.m_InIntro ? "running" : "finished", intro.m_Locked ? "locked" : "open",
                menu.m_CurrentMainMenuSelection, menu.m_CurrentOptionsMenuSelection, menu.m_CurrentCameraControlType);
        }
        GameObject mother = GameObject.Find("Player");
        if (mother != null)
        {
            s_Player p = mother.GetComponent<s_Player>();
            s.AppendFormat("  mother {0} {1} energy {2:0.00} speed {3:0.00}\n", V(mother.transform.position), p.m_currentState, p.m_EnergyLevel, p.m_speed);
            foreach (string name in new[] { "Child Blue", "Child Orange" })
            {
                GameObject child = GameObject.Find(name);
                s_Child c = child.GetComponent<s_Child>();
                bool holding = name == "Child Blue" ? !p.m_boyDetached && p.m_leftTriggerActive : !p.m_girlDetached && p.m_rightTriggerActive;
                s.AppendFormat("  {0} {1} {2} energy {3:0.00} {4}\n", name, V(child.transform.position), c.m_currentState, c.m_EnergyLevel,
                    holding ? "holds her hand" : name == "Child Blue" ? (p.m_boyDetached ? "let go" : "follows") : (p.m_girlDetached ? "let go" : "follows"));
            }
            List<string> open = new List<string>();
            foreach (GameObject go in Engine.Objects)
            {
                s_VirtualEvent v = go.GetComponent<s_VirtualEvent>();
                if (v != null && v.m_Activated && !(v is s_GenericTrigger) && !(v is s_Collectable)) open.Add(go.name);
                s_Collectable col = go.GetComponent<s_Collectable>();
                if (col != null && col.m_collected) open.Add(go.name + " collected");
                s_Door_Integral door = go.GetComponent<s_Door_Integral>();
                if (door != null && door.m_completed) open.Add(go.name);
            }
            s.AppendFormat("  activated: {0}\n", open.Count == 0 ? "none" : string.Join(", ", open));
            GameObject save = GameObject.Find("Save Game");
            string saveName = save != null ? save.GetComponent<s_SaveGame>().m_saveName : null;
            if (save != null) s.AppendFormat("  save: {0}\n", saveName == "" ? "none" : saveName);
        }
        s.AppendFormat("  gui: {0}", Engine.GuiDraws.Count == 0 ? "nothing" : string.Join("; ", Engine.GuiDraws));
        return s.ToString();
    }
}
