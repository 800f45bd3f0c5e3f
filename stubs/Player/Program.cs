// Entry point of the host program: starts the game and reads commands from the files named on
// the command line, then from standard input, until `quit`, the input's end or Application.Quit.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Engine.SetDataRoot(Host.FindRoot());
        Host.StartGame();
        Engine.Flush();
        foreach (var file in args)
            foreach (var line in File.ReadAllLines(file))
                if (!Host.Echo(line)) return 0;
        string l;
        while ((l = Console.ReadLine()) != null)
            if (!Host.Echo(l)) return 0;
        return 0;
    }
}
