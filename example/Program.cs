using System;

/// <summary>Starts the game at the given scene (0, the splash, by default) and plays the commands read from standard input.</summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int scene = args.Length > 0 ? int.Parse(args[0]) : 0;
        if (!Scenes.BuildList.ContainsKey(scene))
        {
            Console.WriteLine("no scene " + scene + "; the scenes are " + string.Join(", ", Scenes.BuildList.Keys));
            return;
        }
        var game = new Game(scene);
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
