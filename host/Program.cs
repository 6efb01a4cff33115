// The start: dotnet run --project host -- [Scene] [step ...]
// Loads the scene (default MainMenu), runs the steps, then prints the loaded scene and every saved key.
using System;
using System.Linq;
using UnityEngine;

namespace GameHost
{
    static class Program
    {
        static int Main(string[] args)
        {
            var steps = args.ToList();
            string scene = "MainMenu";
            if (steps.Count > 0 && !steps[0].Contains(':') && steps[0] != "show")
            {
                scene = steps[0];
                steps.RemoveAt(0);
            }
            if (!Scenes.Names.Contains(scene))
            {
                Console.Error.WriteLine("unknown scene '" + scene + "'; scenes: " + string.Join(", ", Scenes.Names));
                return 2;
            }

            var host = new Host();
            // Leading pref steps are what the device had saved before the game started.
            while (steps.Count > 0 && steps[0].StartsWith("pref:"))
            {
                Host.SetPref(steps[0].Substring("pref:".Length));
                steps.RemoveAt(0);
            }
            host.Start(scene);
            foreach (string step in steps)
            {
                if (Runtime.QuitRequested) break;
                try
                {
                    host.Step(step);
                }
                catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
                {
                    Console.Error.WriteLine("bad step '" + step + "': " + e.Message);
                    return 2;
                }
            }
            host.PrintState();
            return 0;
        }
    }
}
