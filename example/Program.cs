// The start: registers the placeholder assets and the scenes, loads Intro and turns each typed line
// into a player's input (see README). Options: --data DIR (persistent data), --seed N.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".runner-data");
        int seed = Environment.TickCount;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
        }

        Host.UrlOpened += url => Console.WriteLine("OpenURL: " + url);
        Host.QuitRequested += () => Console.WriteLine("Quit requested");
        Scenes.Start(data, seed);

        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                string output = Commands.Run(line);
                if (output != null) Console.Write(output);
            }
            catch (Exception e)
            {
                Console.WriteLine("? " + (e.InnerException ?? e).Message);
            }
        }
        return 0;
    }
}
