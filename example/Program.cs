using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: a console host that registers the scenes, opens "Testing" (or the scene named on the
/// command line) and plays the typed commands of standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Testing");
        Host.Run(Shell.ActTime);
        Host.Log.WriteLine("Type show to list what is on screen, click <name or number> to play, quit to leave.");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
                Host.Log.WriteLine("> " + line);
            if (!Shell.Execute(line))
                break;
        }
    }
}
