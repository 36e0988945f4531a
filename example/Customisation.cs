using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Scene 2: dressing the pet on three panels, with save and load.</summary>
    static void Customisation()
    {
        Common();
        var room = Build.Go("Customisation");
        var customiser = Build.Add<MoguCustomiser>(room);
        var preview = Build.Go("Preview", room, 0, 150);
        var body = Build.Picture("Body", preview, "body");
        var face = Build.Picture("Face", preview, "round face");
        var eyes = Build.Picture("Eyes", face.gameObject);
        var mouth = Build.Picture("Mouth", face.gameObject);
        string[] names = { "Body", "Face", "Parts" };
        var panels = names.Select(n => Build.Go(n + " Panel", room, 0, -150)).ToArray();
        var contents = panels.Select(p => Build.Go(p.name.Replace("Panel", "Content"), p, 0, 0)).ToArray();

        Slider NewSlider(string name, GameObject panel, float y, UnityEngine.Events.UnityAction changed)
        {
            var slider = Build.Add<Slider>(Build.Go(name, panel, 0, y));
            slider.onValueChanged.AddListener(value => changed());
            return slider;
        }
        Text Stepper(string what, GameObject panel, float y, System.Action<bool> step)
        {
            Build.Button("Previous " + what, panel, () => step(false), -100, y);
            Build.Button("Next " + what, panel, () => step(true), 100, y);
            return Build.Label(what + " Name", panel, "", 0, y);
        }

        Build.Set(customiser, new
        {
            previousPanelArrow = Build.Button("Previous Panel", room, () => customiser.ChangePanel(false), -150, 0).gameObject,
            nextPanelArrow = Build.Button("Next Panel", room, () => customiser.ChangePanel(true), 150, 0).gameObject,
            panels, contentRectTransforms = contents.Select(c => (RectTransform)c.transform),
            panelSelectedText = Build.Label("Panel Name", room, "", 0, 0),
            panelNames = names,
            panelSelectedImages = names.Select(n => Build.Picture(n + " Marker", room)),
            selectedColor = new Color(1, 0.8f, 0), availableColor = Color.white,
            moguBodyRectTransform = body.transform,
            bodySizeSlider = NewSlider("Body Size", panels[0], 50, customiser.OnBodySizeValueChanged),
            moguBodyImage = body,
            bodyColorRepresenter = Stepper("Body Color", panels[0], 0, customiser.ChangeBodyColor),
            moguFaceRectTransform = face.transform,
            faceSizeSlider = NewSlider("Face Size", panels[1], 100, customiser.OnFaceSizeValueChanged),
            moguFaceImage = face,
            faceColorRepresenter = Stepper("Face Color", panels[1], 0, customiser.ChangeFaceColor),
            topFaceHeightLimit = Build.Go("Face Top", preview, 0, 30).transform,
            bottomFaceHeightLimit = Build.Go("Face Bottom", preview, 0, -10).transform,
            faceHeightSlider = NewSlider("Face Height", panels[1], 50, customiser.onHeightChange),
            faceTypeRepresenter = Stepper("Face Type", panels[2], 50, customiser.ChangeFaceType),
            moguEyesImage = eyes,
            eyesTypeRepresenter = Stepper("Eyes Type", panels[2], 0, customiser.ChangeEyesType),
            moguMouthImage = mouth,
            mouthTypeRepresenter = Stepper("Mouth Type", panels[2], -50, customiser.ChangeMouthType),
            loadPanel = Build.Label("Load Panel", room, "Loading your Mogu...").gameObject,
            savePanel = Build.Go("Save Panel", room, 0, 0, false),
        });
        Build.Label("Save Message", customiser.savePanel, "Saved!");
        Build.Button("Save OK", customiser.savePanel, () => customiser.savePanel.SetActive(false), 0, -50);
        Build.Button("Save", room, customiser.SavePreferences, -100, -350);
        Build.Button("Load", room, customiser.LoadPreferences, 0, -350);
        var buttons = Buttons(room);
        Build.Button("Back", room, buttons.BackButton, -200, 350);
        Music("Menu Theme");
    }

    /// <summary>Scene 3: the places to explore, one at a time, unless the pet is too hungry.</summary>
    static void Map()
    {
        Common();
        var map = Build.Go("Map");
        var changer = Build.Add<MapPanelChanger>(map);
        var places = new[] { ("Fishing Spot", 4), ("Harvest Field", 5), ("Learning Tree", 6), ("Copying Desk", 8) };
        var hunger = Build.Go("Hunger Panel", map, 0, 0, false);
        Build.Label("Hunger Message", hunger, "Mogu is too hungry to go out!");
        Build.Button("Hunger OK", hunger, () => hunger.SetActive(false), 0, -50);
        Build.Set(changer, new
        {
            previousPanelArrow = Build.Button("Previous Place", map, () => changer.ChangeLocation(false), -150, 0).gameObject,
            nextPanelArrow = Build.Button("Next Place", map, () => changer.ChangeLocation(true), 150, 0).gameObject,
            locationObjects = places.Select(p =>
            {
                var place = Build.Add<MapLocations>(Build.Picture(p.Item1, map, p.Item1.ToLower()).gameObject);
                Build.Button("Explore " + p.Item1, place.gameObject, () => changer.ExploreScene(p.Item2), 0, -100);
                return place;
            }),
            hungerPanel = hunger,
            locationSelectedName = Build.Label("Place Name", map, "", 0, 200),
            locationSelectedDescription = Build.Label("Place Description", map, "", 0, 170, 300),
            locationNames = new[] { "Fishing", "Harvesting", "Learning", "Copying" },
            locationDescriptions = new[] { "Catch a fish by typing letters.", "Keep the flies off the crop.", "Type your part of the story.", "Copy words against the clock." },
        });
        var buttons = Buttons(map);
        Build.Button("Back", map, buttons.BackButton, -200, 350);
        Music("Menu Theme");
    }
}
