using System;
using UnityEngine;

/// <summary>
/// The start: MainMenu first, then one command a line from standard input, each followed by what
/// the screen shows. End of input or Application.Quit ends the program.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Start();
        Console.WriteLine(Host.Screen());
        string command;
        while (!Engine.quitRequested && (command = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + command);
            string said = Host.Run(command);
            if (said != null) Console.WriteLine(said);
            Console.WriteLine(Host.Screen());
        }
    }
}
