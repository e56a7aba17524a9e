/*
 * Runs Game.Start, then feeds each line of Game.Script (or standard input when unset) to Game.Run,
 * skipping # lines, until quit, end of input or an engine quit.
 */
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Game.Start(args);
        TextReader input = Game.Script != null ? new StreamReader(Game.Script) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (line.Trim().StartsWith("#")) continue;
            Console.Write(Game.Run(line));
            if (line.Trim() == "quit") break;
            if (Engine.QuitRequested) { Console.WriteLine("(the game quit)"); break; }
        }
    }
}
