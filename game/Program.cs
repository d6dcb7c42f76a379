// The start: plays the Unity engine's part. It registers the scenes, loads MainMenu, then runs each line of standard
// input as the keys, joysticks and menu events of one frame (or of a leading number of frames) and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    private static readonly string[] Keys = { "space", "enter", "escape", "up", "down", "left", "right" };
    private static readonly string[] JoystickElements = { "up", "down", "left", "right", "a", "b", "start" };

    public static void Main()
    {
        Boot();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
            Print();
        }
    }

    // Starts afresh with the main menu loaded
    public static void Boot()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
    }

    // Runs one input line; a word it does not know is reported and the rest still runs
    public static void Run(string line)
    {
        string[] words = line.ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1, n;
        int first = words.Length > 0 && int.TryParse(words[0], out frames) ? 1 : 0;
        frames = first == 0 ? 1 : frames;
        List<string> keys = new List<string>();
        List<(int joystick, string element)> pads = new List<(int, string)>();
        for (int i = first; i < words.Length; i++)
        {
            string word = words[i];
            string[] parts = word.Split(':');
            if (word == "connect")
                ReInput.controllers.Connect();
            else if (word == "disconnect" && ReInput.controllers.joystickCount > 0)
                ReInput.controllers.Disconnect();
            else if ((word == "select" || word == "click") && i + 1 < words.Length && int.TryParse(words[i + 1], out n))
            {
                i++;
                if (!Scenes.Press(n, word == "click"))
                    Console.WriteLine("cannot " + word + " " + n);
            }
            else if (word.Length == 1 && word[0] >= 'a' && word[0] <= 'z' || Keys.Contains(word))
                keys.Add(word);
            else if (parts.Length == 2 && parts[0].StartsWith("j") && int.TryParse(parts[0].Substring(1), out n)
                && n >= 1 && n <= ReInput.controllers.joystickCount && JoystickElements.Contains(parts[1]))
                pads.Add((n - 1, parts[1]));
            else
                Console.WriteLine("unknown word: " + word);
        }

        // The keys of a line go down anew at its first frame and stay held through its frames
        for (int f = 0; f < frames; f++)
        {
            ReInput.controllers.Keyboard.Hold(keys, f == 0);
            for (int j = 0; j < ReInput.controllers.joystickCount; j++)
                ReInput.controllers.Joysticks[j].Hold(pads.Where(p => p.joystick == j).Select(p => p.element), f == 0);
            Engine.Frame();
        }
    }

    private static void Print()
    {
        Console.WriteLine(string.Format("-- frame {0}, time {1:0.00} s", Engine.frame, Time.time));
        foreach (string line in Engine.Screen())
            Console.WriteLine(line);
    }
}
