/*
 * Drives the game from text. Main registers scene 0 with a builder that runs MainScene.Build and
 * adds the expiry check, loads it, runs one frame, then hands standard input to Run. Run turns
 * each line into whole 1/30 s frames, a simulated mouse drag, a SendMessage to a named active
 * object, or a printed snapshot of state, panels, texts and playing sounds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: registers scene 0, loads it and runs frames of 1/30 s from typed commands.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each frame advances time by the same 1/30 s, so every wait is a whole number of frames.
    /// </summary>
    const float FrameTime = 1f / 30;

    public static void Main()
    {
        Engine.AddScene(0, "Main", () =>
        {
            MainScene.Build();
            // The expiry check of scene 0; its date has passed, and no scene is built under its name.
            ZCheckData check = new GameObject("ZCheckData").AddComponent<ZCheckData>();
            check.endTime = new[] { 2020, 1, 1 };
            check.sceneName = "Expired";
        });
        Engine.Load(0);
        // Unity runs the first frame before any input arrives.
        Engine.Frame(FrameTime);
        Run(Console.In);
    }

    /// <summary>
    /// Runs commands until the input ends: wait SECONDS, swipe left|right|up|down,
    /// send OBJECT METHOD [NUMBER], show.
    /// </summary>
    public static void Run(TextReader input)
    {
        string line;
        // Reads until ReadLine returns null. Blank lines are skipped, and a line matching no
        // command shape is echoed as unknown.
        while ((line = input.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "wait" && words.Length == 2)
            {
                // Seconds become a rounded frame count: wait 1 runs 30 frames, wait 0.5 runs 15,
                // and wait 0.01 rounds to 0 and runs none. The invariant culture fixes the dot as
                // the decimal separator, and a word that is not a number throws.
                Frames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime));
            }
            else if (words[0] == "swipe" && words.Length == 2 && Directions.ContainsKey(words[1]))
            {
                Swipe(Directions[words[1]]);
            }
            else if (words[0] == "send" && (words.Length == 3 || words.Length == 4))
            {
                // GameObject.Find only finds active objects, so a hidden panel or button can't be
                // reached.
                GameObject target = GameObject.Find(words[1]);
                if (target == null) Console.WriteLine("No active object " + words[1]);
                else if (words.Length == 4) target.SendMessage(words[2], int.Parse(words[3]));
                else target.SendMessage(words[2]);
            }
            else if (words[0] == "show")
            {
                Show();
            }
            else
            {
                Console.WriteLine("Unknown command: " + line);
            }
        }
    }

    static readonly Dictionary<string, Vector3> Directions = new Dictionary<string, Vector3>
    {
        { "left", new Vector3(-1, 0, 0) }, { "right", new Vector3(1, 0, 0) },
        { "up", new Vector3(0, 1, 0) }, { "down", new Vector3(0, -1, 0) },
    };

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(FrameTime);
    }

    // A 100-pixel drag over three frames, then the release.
    static void Swipe(Vector3 direction)
    {
        // Presses at (400, 300) and drags 0, 50, then 100 pixels along the direction, one frame
        // each, then releases at the 100-pixel point. Swipe left holds at x 400, 350 and 300, then
        // lets go at 300: four frames in all.
        Vector3 start = new Vector3(400, 300, 0);
        for (int step = 0; step < 3; step++)
        {
            Input.SetMouse(true, start + direction * (50 * step));
            Engine.Frame(FrameTime);
        }
        Input.SetMouse(false, start + direction * 100);
        Engine.Frame(FrameTime);
    }

    static void Show()
    {
        List<string> panels = new List<string>(), texts = new List<string>(), sounds = new List<string>();
        foreach (Transform item in Engine.FindAll<Transform>())
        {
            if (item.name.StartsWith("Panel_")) panels.Add(item.name);
        }
        foreach (UILabel label in Engine.FindAll<UILabel>()) texts.Add(label.name + "=" + label.text);
        foreach (Text text in Engine.FindAll<Text>()) texts.Add(text.name + "=" + text.text);
        if (ZSound.zSound != null)
        {
            foreach (AudioSource source in ZSound.zSound.haveSource)
            {
                // isPlaying needs a clip, so clip.name is read only for sources that have one.
                if (source.isPlaying) sounds.Add(source.clip.name);
            }
        }
        GameMain gameMain = (GameMain)UnityEngine.Object.FindObjectOfType(typeof(GameMain));
        // The score is truncated to an int for printing.
        Console.WriteLine("GameState " + GameMain.GameState + (gameMain == null ? string.Empty
            : ", score " + (int)gameMain.score + ", gold " + gameMain.GetGold() + ", run gold " + gameMain.addGold));
        Console.WriteLine("Panels: " + string.Join(", ", panels));
        Console.WriteLine("Labels: " + string.Join(", ", texts));
        Console.WriteLine("Sounds: " + string.Join(", ", sounds));
    }
}
