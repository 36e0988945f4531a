using System;

/// <summary>Starts the game at the given scene (0, the splash, by default) and plays the commands read from standard input.</summary>
public static class Program
{
    public static void Main(string[] args)
    {
        var game = new Game(args.Length > 0 ? int.Parse(args[0]) : 0);
        Print(game.Changes());
        for (string line; !game.Quit && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            Print(game.Run(line));
        }
        if (game.Quit) Console.WriteLine("quit");
    }

    static void Print(System.Collections.Generic.IEnumerable<string> lines)
    {
        foreach (string line in lines) Console.WriteLine(line);
    }
}
