using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Plays the game from typed commands, one a line, until the input ends or the game quits.
    /// Option: --prefs PATH, the file that keeps PlayerPrefs (default PlayerPrefs.txt).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefsPath = "PlayerPrefs.txt";
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--prefs")
                {
                    prefsPath = args[i + 1];
                }
            }

            Console.Write(Game.Start(prefsPath));
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                Console.Write(Game.Run(line));
            }
        }
    }
}
