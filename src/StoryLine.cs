/*
 * Holds one serializable dialogue step; StoryManager copies its possible replies to match typed
 * letters.
 */
using UnityEngine;

[System.Serializable]
public struct Storyline
{
    public string theCurrentMessage;
    public string thePlayerReply;
    public string[] thePossibleReplies;
    public int[] indexToJump;
}
