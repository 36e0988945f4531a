/*
 * Steps through the customisation scene (2) and the map scene (3) with taps and checks what they
 * show, save and pass on. The dressing test's colours, sizes and sprites are the values the Menu
 * then shows. The map tests check the order of places, the remembered place and the hunger rule on
 * exploring.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CustomisationAndMapTests
{
    /// <summary>
    /// Colours are compared as ToString text, so a Color32 expectation matches the Image's float
    /// colour after rounding.
    /// </summary>
    static string Sprite(Game game, string name) => game.Find(name).GetComponent<Image>().sprite.name;
    static string Colour(Game game, string name) => game.Find(name).GetComponent<Image>().color.ToString();

    [Fact]
    public void DressingThePetFollowsEachStepSavesAndShowsOnTheMenu()
    {
        var game = Play.Scene(2);

        // The first panel has no Previous Panel button.
        Assert.DoesNotContain("Previous Panel", game.Do("show"));
        var body = game.Do("set Body Size 1", "tap Previous Body Color");
        Assert.Contains("text Body Color Name: Mint", body);
        // Body Size 1 gives a width of 326.63, checked to two decimals.
        Assert.Equal(326.63f, ((RectTransform)game.Find("Body").transform).sizeDelta.x, 2);
        Assert.Equal(new Color32(180, 255, 210, 255).ToString(), Colour(game, "Body"));

        Assert.Contains("text Panel Name: Face", game.Do("tap Next Panel"));
        // Face Size 0.15 gives a unit scale and Face Height 1 gives a local y of 30.
        Assert.Contains("text Face Color Name: Peach", game.Do("set Face Size 0.15", "set Face Height 1", "tap Next Face Color"));
        Assert.Equal(Vector3.one, game.Find("Face").transform.localScale);
        Assert.Equal(30f, game.Find("Face").transform.localPosition.y);

        var parts = game.Do("tap Next Panel", "tap Next Face Type", "tap Next Eyes Type", "tap Next Mouth Type");
        // The third panel is the last one, so Next Panel is hidden.
        Assert.True(parts.Hides("Next Panel"));
        Assert.Contains("text Face Type Name: square face", parts);
        Assert.Contains("image Eyes: happy eyes", parts);
        Assert.Contains("image Mouth: open mouth", parts);

        Assert.True(game.Do("tap Save").Shows("Save Panel"));
        // The eyes are changed after saving, and Load brings back the saved happy eyes.
        game.Do("tap Next Eyes Type", "tap Load");
        Assert.Equal("happy eyes", Sprite(game, "Eyes"));

        // Back loads scene 1 after the 0.2 s delay, and that scene shows the saved look.
        Assert.Contains("scene 1", game.Do("tap Back", "wait 0.2"));
        Assert.Equal(new Color32(180, 255, 210, 255).ToString(), Colour(game, "Body"));
        Assert.Equal(new Color32(255, 220, 190, 255).ToString(), Colour(game, "Face"));
        Assert.Equal(30f, game.Find("Face").transform.localPosition.y);
        Assert.Equal(new[] { "square face", "happy eyes", "open mouth" }, new[] { Sprite(game, "Face"), Sprite(game, "Eyes"), Sprite(game, "Mouth") });
    }

    [Fact]
    public void TheMapStepsThroughPlacesRemembersTheLastAndExplores()
    {
        var game = Play.Scene(3);

        // The map opens with no Previous Place, and three Next taps reach the last place.
        Assert.DoesNotContain("Previous Place", game.Do("show"));
        var next = game.Do("tap Next Place");
        Assert.Contains("text Place Name: Harvesting", next);
        Assert.Contains("text Place Description: Keep the flies off the crop.", next);
        Assert.True(game.Do("tap Next Place", "tap Next Place").Hides("Next Place"));

        // Leaving and reopening the Map shows Copying, the last place chosen.
        game.Do("tap Back", "wait 0.2", "tap Map", "wait 0.2");
        Assert.Equal("Copying", game.Find("Place Name").GetComponent<Text>().text);
        Assert.Contains("scene 8", game.Do("tap Explore Copying Desk", "wait 0.2"));
    }

    [Fact]
    public void ATooHungryPetMayOnlyGoHarvesting()
    {
        // hungerValue 10 is saved before the scene starts, which makes the pet too hungry.
        var game = Play.Scene(3, () => PlayerPrefs.SetInt("hungerValue", 10));

        var refused = game.Do("tap Explore Fishing Spot");
        Assert.True(refused.Shows("Hunger Panel"));
        Assert.False(refused.Shows("Loading Panel"));
        // The refusal shows the Hunger Panel without starting a load, while Harvesting, one place
        // on, is still allowed.
        game.Do("tap Hunger OK", "tap Next Place");
        Assert.Contains("scene 5", game.Do("tap Explore Harvest Field", "wait 0.2"));
    }
}
