using UnityEngine;

//Associates a color with a name
[System.Serializable]
public struct NamedColor
{
    /// <summary>
    /// Serializable so these pairs can be edited as list entries in the Inspector.
    /// </summary>
    public string colorName;
    public Color32 color;
}

//Associates a sprite with a name
[System.Serializable]
public struct NamedSprite
{
    public string spriteName;
    public Sprite sprite;
}

public enum Fruit { Babana, Appie, Avocagu }

public enum SpeechOwner { Theirs, Ours }
