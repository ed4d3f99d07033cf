// The start: the game-server stand-in, the scene and its first frame, then each argument as a
// player's tap (see Scene.Run), printing what a player would see after each.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        using (GameServer server = Scene.StartServer())
        {
            Scene.Build();
            Engine.Frame();
            Scene.Print();
            foreach (string command in args)
            {
                Console.WriteLine();
                Console.WriteLine("> " + command);
                Scene.Run(command);
                Scene.Print();
            }
        }
    }
}
