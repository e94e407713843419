using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the scene, then reads one command a line and delivers it as
/// Unity would: touches, button presses and animation events, passing game time, and a look at
/// the screen.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    public static void Execute(string line)
    {
        string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        float x, y, seconds;
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "touch" && words.Length == 4 && Array.IndexOf(new string[] { "began", "moved", "ended" }, words[1]) >= 0
            && Number(words[2], out x) && Number(words[3], out y))
        {
            TouchPhase phase = words[1] == "began" ? TouchPhase.Began : words[1] == "moved" ? TouchPhase.Moved : TouchPhase.Ended;
            Input.SetTouch(phase, new Vector2(x, y));
            Engine.Frame();
        }
        else if (words[0] == "send" && words.Length >= 3)
        {
            Send(words);
        }
        else if (words[0] == "wait" && words.Length == 2 && Number(words[1], out seconds))
        {
            Engine.Run(seconds);
        }
        else if (words[0] == "show" && words.Length == 1)
        {
            Show();
        }
        else
        {
            Console.WriteLine("Unknown command: " + line.Trim() + " (touch began|moved|ended X Y, send OBJECT METHOD [ARGS], wait SECONDS, show)");
        }
    }

    static bool Number(string word, out float value)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>
    /// Calls the method on each component of the active object that has it. An argument is a
    /// number, else the active object of that name, else the word itself.
    /// </summary>
    static void Send(string[] words)
    {
        GameObject target = GameObject.Find(words[1]);
        if (target == null)
        {
            Console.WriteLine("No active object named " + words[1]);
            return;
        }
        object[] args = new object[words.Length - 3];
        for (int i = 0; i < args.Length; i++)
        {
            float number;
            GameObject named = GameObject.Find(words[i + 3]);
            args[i] = Number(words[i + 3], out number) ? (object)number : named != null ? (object)named : words[i + 3];
        }
        bool called = false;
        foreach (Component component in target.GetComponents<Component>())
        {
            try
            {
                called |= Engine.Call(component, words[2], (object[])args.Clone());
            }
            catch (Exception e)
            {
                Console.WriteLine("Cannot call " + words[2] + " with " + string.Join(" ", words, 3, args.Length) + ": " + e.Message);
                return;
            }
        }
        if (!called)
        {
            Console.WriteLine(words[1] + " has no method " + words[2] + " taking " + args.Length + " arguments");
        }
    }

    /// <summary>
    /// The labels that can be seen, the player's place and heading, and the radar's blips.
    /// </summary>
    static void Show()
    {
        foreach (Text label in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (Visible(label.transform) && label.text != "")
            {
                Console.WriteLine(label.name + ": " + label.text.Replace("\n", " | "));
            }
        }
        Transform player = GameObject.FindWithTag("Player").transform;
        Console.WriteLine("Player at " + player.position + " heading " + player.eulerAngles.y.ToString("0") + " degrees");
        List<string> blips = new List<string>();
        foreach (KeyValuePair<Rect, Texture> blip in GUI.drawn)
        {
            blips.Add(blip.Value.name + " (" + blip.Key.x.ToString("0") + ", " + blip.Key.y.ToString("0") + ")");
        }
        Console.WriteLine("Radar: " + string.Join(", ", blips));
    }

    /// <summary>
    /// Hidden are labels under a transparent canvas group or a panel animated away.
    /// </summary>
    static bool Visible(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            Animator animator = t.GetComponent<Animator>();
            if ((group != null && group.alpha == 0) || (animator != null && animator.GetBool("goHide")))
            {
                return false;
            }
        }
        return true;
    }
}
