/*
 * Covers the Menu scene reached from the splash: the pet in its saved look, its face animations,
 * feeding by dragging fruit, patting, the stats board, and the scene buttons with the back prompt.
 * Menu starts scene 0 with the given PlayerPrefs setup, types "start" to move on and calls Changes
 * before returning the game. FeedHandler and MoguStats are reached through their Instance members
 * to read or change state the UI does not show.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>The Menu reached from the splash, with what an earlier session saved.</summary>
    static Game Menu(System.Action saved = null)
    {
        var game = Play.Scene(0, saved);
        game.Do("type start");
        game.Changes();
        return game;
    }

    [Fact]
    public void ThePetWearsTheSavedLookAndItsFaceBlinksAngersAndCalms()
    {
        // These values give the same colours, sizes and sprites as the customisation test, where
        // Mint and Peach were chosen.
        var game = Menu(() =>
        {
            PlayerPrefs.SetFloat("bodySizeValue", 1f);
            PlayerPrefs.SetInt("bodyColor", 2);
            PlayerPrefs.SetFloat("faceSizeValue", 0.15f);
            PlayerPrefs.SetFloat("faceHeightValue", 1f);
            PlayerPrefs.SetInt("faceColor", 1);
            PlayerPrefs.SetInt("faceType", 1);
            PlayerPrefs.SetInt("eyesType", 1);
            PlayerPrefs.SetInt("mouthType", 1);
        });

        Assert.Equal(new Color32(180, 255, 210, 255).ToString(), game.Find("Body").GetComponent<Image>().color.ToString());
        Assert.Equal(326.63f, ((RectTransform)game.Find("Body").transform).sizeDelta.x, 2);
        Assert.Equal(Vector3.one, game.Find("Face").transform.localScale);
        Assert.Equal(30f, game.Find("Face").transform.localPosition.y);
        Assert.Equal(new Color32(255, 220, 190, 255).ToString(), game.Find("Face").GetComponent<Image>().color.ToString());
        Assert.Equal(new[] { "square face", "happy eyes", "open mouth" },
            new[] { "Face", "Eyes", "Mouth" }.Select(n => game.Find(n).GetComponent<Image>().sprite.name));

        // The face blinks on its own within 3 s, stops blinking while angry after A, and blinks
        // again once S calms it.
        Assert.Contains("anim Face: Face Blink", game.Do("wait 3"));
        Assert.Contains("anim Face: Face Angry", game.Do("key A"));
        Assert.DoesNotContain("anim Face: Face Blink", game.Do("wait 4"));
        Assert.Contains("anim Face: Face Normal", game.Do("key S"));
        Assert.Contains("anim Face: Face Blink", game.Do("wait 3"));

        var notes = game.Find("Notes");
        var note = game.Find("Note 1").transform;
        float rest = note.localPosition.y;
        // Empty steps advance until Note 1 is 5 above its rest position, so the toggle below
        // happens mid-motion.
        for (int i = 0; i < 90 && note.localPosition.y < rest + 5; i++) game.Do("");
        notes.SetActive(false);
        notes.SetActive(true);
        // The lowest point over the 90 frames after re-enabling must equal the original rest
        // position.
        float lowest = Enumerable.Range(0, 90).Min(i => { game.Do(""); return note.localPosition.y; });
        Assert.Equal(rest, lowest);
    }

    [Fact]
    public void DraggingAHarvestedFruitOntoThePetFeedsIt()
    {
        var game = Menu(() => PlayerPrefs.SetInt("BabanaAmount", 2));

        Assert.Contains("text Feed Label: Hide", game.Do("tap Feed"));
        // The wait lets the feed panel open, then the fruit is pressed, carried onto Mogu and
        // released.
        game.Do("wait 1", "down Babana", "enter Mogu");
        var eaten = game.Do("up");
        Assert.Contains(eaten, l => l == "sound Sound Clips Player: Munch" || l == "sound Sound Clips Player: Crunch");
        Assert.Contains("anim Mogu: Chew", eaten);
        Assert.Contains("image Eyes: chewing eyes", eaten);
        Assert.Contains("text Babana Count: 1", eaten);
        Assert.Contains("text Hunger Text: Peckish", eaten);
        // Eating one Babana leaves the saved hunger at 60 with the label Peckish, and the chewing
        // flag clears 2 s later.
        Assert.Equal(60, PlayerPrefs.GetInt("hungerValue"));
        Assert.True(FeedHandler.Instance.chewingAnimationPlaying);

        Assert.Contains("image Eyes: happy eyes", game.Do("wait 2"));
        Assert.False(FeedHandler.Instance.chewingAnimationPlaying);
    }

    [Fact]
    public void NoStockNoDragAndAStuffedPetOrAMissedDropFeedsNothing()
    {
        var game = Menu(() =>
        {
            PlayerPrefs.SetInt("AppieAmount", 1);
            PlayerPrefs.SetInt("hungerValue", 100);
        });
        game.Do("tap Feed", "wait 1");

        // There is no Avocagu in stock, so it cannot be picked up.
        game.Do("down Avocagu", "enter Mogu");
        Assert.False(FeedHandler.Instance.Holding());
        game.Do("up", "exit Mogu");

        // At hunger 100 the fruit can be held, but dropping it on Mogu feeds nothing and the stock
        // stays at 1.
        game.Do("down Appie", "enter Mogu");
        Assert.True(FeedHandler.Instance.Holding());
        Assert.DoesNotContain("anim Mogu: Chew", game.Do("up", "wait 0.1"));
        Assert.False(FeedHandler.Instance.Holding());
        Assert.Equal(1, PlayerPrefs.GetInt("AppieAmount"));

        // Even after UseFood(50), a drop at 300, 300 away from Mogu feeds nothing and releases the
        // fruit.
        MoguStats.Instance.UseFood(50);
        game.Do("down Appie", "mouse 300 300");
        Assert.DoesNotContain("anim Mogu: Chew", game.Do("up", "wait 0.1"));
        Assert.False(FeedHandler.Instance.Holding());
    }

    [Fact]
    public void PattingShowsThePatFaceRaisesHappinessAndLeavingRestoresTheLook()
    {
        var game = Menu();

        // Hovering over Mogu pats it, and after 1.1 s happiness reads Happy and is saved as 60.
        var patted = game.Do("enter Mogu");
        Assert.Contains("anim Mogu: Pat", patted);
        Assert.Contains("image Mouth: pat mouth", patted);
        Assert.Contains("text Happiness Text: Happy", game.Do("wait 1.1"));
        var left = game.Do("exit Mogu");
        Assert.Contains("anim Mogu: Idle", left);
        Assert.Contains("image Mouth: smile", left);
        Assert.Equal(60, PlayerPrefs.GetInt("happinessValue"));
    }

    [Fact]
    public void NoPattingWhileAFruitIsHeld()
    {
        var game = Menu(() => PlayerPrefs.SetInt("BabanaAmount", 1));
        game.Do("tap Feed", "wait 1", "down Babana");

        // While a fruit is held, hovering over Mogu does not start a pat.
        Assert.DoesNotContain("anim Mogu: Pat", game.Do("enter Mogu"));
    }

    [Fact]
    public void TheStatsBoardShowsEachSavedScoreWithItsMedal()
    {
        var game = Menu(() =>
        {
            PlayerPrefs.SetFloat("fishingscore", 15.5f);
            PlayerPrefs.SetInt("totalHarvest", 3);
            PlayerPrefs.SetInt("WPM", 80);
        });

        // 15.50 is at or under 20 s and so silver, 3 fruits earn no medal so its image is
        // disabled, and 80 WPM is past 70 and so gold.
        Assert.Equal("15.50", game.Find("Fishing Score").GetComponent<Text>().text);
        Assert.Equal("silver medal", game.Find("Fishing Medal").GetComponent<Image>().sprite.name);
        Assert.Equal("3", game.Find("Harvest Score").GetComponent<Text>().text);
        Assert.False(game.Find("Harvest Medal").GetComponent<Image>().enabled);
        Assert.Equal("80", game.Find("WPM Score").GetComponent<Text>().text);
        Assert.Equal("gold medal", game.Find("WPM Medal").GetComponent<Image>().sprite.name);

        var empty = Menu();
        // With no fishing score saved, the board shows "--".
        Assert.Equal("--", empty.Find("Fishing Score").GetComponent<Text>().text);
    }

    [Fact]
    public void ButtonsLoadScenesBehindTheLoadingPanelAndTheBackKeyAsksFirst()
    {
        var game = Menu();

        // A scene button shows the Loading Panel and plays the button sound, then the scene loads
        // after 0.2 s.
        var pressed = game.Do("tap Customise");
        Assert.True(pressed.Shows("Loading Panel"));
        Assert.Contains("sound SFX Player: Button Press", pressed);
        var loaded = game.Do("wait 0.2");
        Assert.Contains("scene 2", loaded);
        Assert.True(loaded.Hides("Loading Panel"));

        game = Menu();
        // Escape opens the Back Panel and sets timeScale to 0, so no blink happens for 5 s; No
        // restores 1, and Yes quits.
        Assert.True(game.Do("key Escape").Shows("Back Panel"));
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("anim Face: Face Blink", game.Do("wait 5"));
        Assert.True(game.Do("tap No").Hides("Back Panel"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("anim Face: Face Blink", game.Do("wait 3"));
        game.Do("key Escape", "tap Yes");
        Assert.True(game.Quit);
    }
}
