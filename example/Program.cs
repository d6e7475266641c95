using System;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. It loads the Loading scene, runs frames of 1/30 s and
/// turns the commands typed on standard input into taps, drags, waits and screen prints.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.LoadScene("Loading");
        Host.Wait(2.5f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "quit") break;
            string problem = null;
            float seconds;
            if (words[0] == "show") Console.Write(Host.Screen());
            else if (words[0] == "tap" && words.Length == 2) problem = Host.Tap(words[1]);
            else if (words[0] == "drag" && words.Length == 3) problem = Host.Drag(words[1], words[2]);
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out seconds)) Host.Wait(seconds);
            else if (words[0] == "away" && words.Length == 2 && float.TryParse(words[1], out seconds)) Host.Away(seconds);
            else problem = "commands: tap NAME, drag NAME TARGET, wait SECONDS, away SECONDS, show, quit";
            if (problem != null) Console.WriteLine(problem);
            else if (words[0] == "tap" || words[0] == "drag" || words[0] == "away") Host.Wait(0.5f);
        }
        Host.Quit();
    }
}
