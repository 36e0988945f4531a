/*
 * These tests drive the whole game through the Play helpers: each one starts at a scene index,
 * feeds text commands such as type, tap, down, up and wait, and checks the lines the screen
 * reported. Play.Do also fails a test if any script threw. The tests cover the splash typing
 * prompt, the intro pet, the on-screen keyboard and the music.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TypingStartAtTheSplashColoursEachLetterThenOpensTheMenu()
    {
        var game = Play.Scene(0);

        var wrong = game.Do("type x");
        // A wrong letter produces no Welcome Text line at all.
        Assert.DoesNotContain(wrong, l => l.StartsWith("text Welcome Text"));

        var seen = game.Do("type start");
        // Each typed letter redraws the prompt. After "s" and "t", those two letters are in FFCC00
        // and the remaining "art" is in white.
        Assert.Contains("text Welcome Text: Welcome!\\ntype <color=#FFCC00FF>st</color><color=#FFFFFFFF>art</color> to begin", seen);
        Assert.Equal("scene 1", seen.Last(l => l.StartsWith("scene")));
    }

    [Fact]
    public void TappingThePetInTheIntroAngersItPlaysTheCryThenOpensTheMenu()
    {
        var game = Play.Scene(10);

        Assert.Contains("anim Eyes: Eyes Angry", game.Do("tap Mogu"));
        // The cry and the move to scene 1 both happen within the two seconds after the tap.
        var seen = game.Do("wait 2");

        Assert.Contains("sound Intro: Mogu Cry", seen);
        Assert.Contains("scene 1", seen);
    }

    [Fact]
    public void OnScreenKeyboardShiftsPagesShowsThePopupAndTaps()
    {
        var game = Play.Scene(0);

        var shifted = game.Do("tap Key Shift", "type start");
        Assert.Contains("text Label a: A", shifted);
        Assert.Contains("image Key Shift: shift on", shifted);
        Assert.DoesNotContain(shifted, l => l.StartsWith("text Welcome Text"));
        // Shift plus five letters give exactly five Key Tap lines, so the Shift press adds none.
        // The capitals also fail to advance the prompt.
        Assert.Equal(5, shifted.Count(l => l == "sound Key Sound: Key Tap"));

        var symbols = game.Do("tap Key $123");
        Assert.Contains("text Key $123 Label: abc", symbols);
        Assert.True(symbols.Hides("Alphabet"));

        Assert.Contains("text Key Popup: 7", game.Do("down Key 7"));
        // The tap sound plays on release, and the popup is hidden at the same time.
        var released = game.Do("up");
        Assert.True(released.Hides("Key Popup"));
        Assert.Contains("sound Key Sound: Key Tap", released);
    }

    [Fact]
    public void EachSceneSetsItsMusicWithoutRestartingTheSameClipAndChimesOnEveryChange()
    {
        var game = Play.Scene(0);

        var menu = game.Do("type start");
        Assert.Contains("sound BGM Player: Menu Theme", menu);
        Assert.Contains("sound Sound Clips Player: Scene Change", menu);
        var map = game.Do("tap Map", "wait 0.2");
        Assert.Contains("scene 3", map);
        Assert.Contains("sound Sound Clips Player: Scene Change", map);
        // The map still chimes, but it emits no BGM Player line.
        Assert.DoesNotContain(map, l => l.StartsWith("sound BGM Player"));
        var field = game.Do("tap Next Place", "tap Explore Harvest Field", "wait 0.2");
        Assert.Contains("sound BGM Player: Field Theme", field);
    }
}
