// The start of the game here: the Loading scene, then the commands read from standard input until its end.
using System;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Scenes.Timer();
        Console.WriteLine(Host.Help);
        Host.Scene("Loading");
        string line;
        while ((line = Console.ReadLine()) != null) Host.Run(line);
    }
}
