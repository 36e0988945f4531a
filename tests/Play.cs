using System.Collections.Generic;
using System.Linq;
using Xunit;

static class Play
{
    /// <summary>Starts the game at a scene, past what its first frame showed.</summary>
    public static Game Scene(int index, System.Action saved = null)
    {
        var game = new Game(index, saved);
        Calm(game.Changes());
        return game;
    }

    /// <summary>Runs the commands in order and returns everything the screen showed.</summary>
    public static List<string> Do(this Game game, params string[] commands) => Calm(commands.SelectMany(game.Run).ToList());

    /// <summary>Fails when a script threw, so a crash in any job fails its test.</summary>
    static List<string> Calm(List<string> lines)
    {
        Assert.DoesNotContain(lines, l => l.StartsWith("exception "));
        return lines;
    }

    /// <summary>Whether the lines tell that the named object was shown (or hidden).</summary>
    public static bool Shows(this List<string> lines, string name) => lines.Any(l => l.StartsWith("shown ") && l.Substring(6).Split(", ").Contains(name));
    public static bool Hides(this List<string> lines, string name) => lines.Any(l => l.StartsWith("hidden ") && l.Substring(7).Split(", ").Contains(name));
}
