using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene on a save folder and feeds it the example's commands.
/// </summary>
public static class Play
{
    /// <summary>
    /// A fresh save unless one is given; setup runs on the loaded settings before the scene is
    /// built.
    /// </summary>
    public static string Start(string saves = null, Action setup = null)
    {
        Engine.Reset();
        Application.persistentDataPath = saves ?? Path.Combine(Path.GetTempPath(), "wolf-tests", Guid.NewGuid().ToString());
        // The session's static state starts as it was before the first scene, and the settings
        // load from this save.
        foreach (KeyValuePair<FieldInfo, object> field in InitialStatics())
        {
            field.Key.SetValue(null, field.Value);
        }
        typeof(PreviewLabs.PlayerPrefs).GetField("values", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        typeof(UserPrefs).GetMethod("Load", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        GA.events.Clear();
        if (setup != null)
        {
            setup();
        }
        Scene.Build();
        Engine.Frame();
        return Application.persistentDataPath;
    }

    static Dictionary<FieldInfo, object> initialStatics;

    static Dictionary<FieldInfo, object> InitialStatics()
    {
        if (initialStatics == null)
        {
            initialStatics = new Dictionary<FieldInfo, object>();
            List<Type> types = new List<Type>(typeof(PlayerController).Assembly.GetTypes());
            types.AddRange(new Type[] { typeof(Twitter), typeof(Billing) });
            foreach (Type type in types)
            {
                if (!type.ContainsGenericParameters)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (!field.IsLiteral && !field.IsInitOnly)
                        {
                            initialStatics[field] = field.GetValue(null);
                        }
                    }
                }
            }
        }
        return initialStatics;
    }

    /// <summary>
    /// Runs the commands and returns what they printed.
    /// </summary>
    public static string Do(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
            {
                Program.Execute(command);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static Transform Player
    {
        get { return GameObject.FindWithTag("Player").transform; }
    }

    public static bool Anim(string state)
    {
        return Get<Animator>("Player").GetBool(state);
    }

    public static List<string> Played()
    {
        List<string> names = new List<string>();
        foreach (AudioClip clip in Get<SoundManager>("SoundManager").soundSource.played)
        {
            names.Add(clip.name);
        }
        return names;
    }

    /// <summary>
    /// Puts the player at x, z facing +z: test setup, in place of a long walk.
    /// </summary>
    public static void PlaceAt(float x, float z)
    {
        Player.position = new Vector3(x, Scene.ground, z);
        Player.rotation = Quaternion.identity;
    }
}
