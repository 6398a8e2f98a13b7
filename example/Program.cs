// The start: plays the engine's part. It builds the scenes, opens Start, and passes the commands
// typed on standard input to the game, one a line, until the input ends or the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("Start");
        Commands commands = new Commands(Console.Out);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            commands.Run(line);
        }

        if (Application.quitRequested)
        {
            Console.WriteLine("quit");
        }
    }
}
