using UnityEngine;

//This interface must be implemented whenever we want to highlight a word to be typed by the user. It defines the callbacks
//that will be called when a letter is correct or wrong. (In other words, make sure your callback scripts support
//void OnCorrectLetter(bool complete), void OnWrongLetter, and void Initiate.)
public interface ITrackableWord
{
    //Callback for when the player typed a correct letter.
    //parameter "complete" is set to true when the entire word has been typed, and the callback script should call
    //WordToTrack's getWord function and pass it to TypableWords's RemoveWord
    void OnCorrectLetter(bool complete);
    //Called when the player pressed a wrong key. Needs implementing, beyond just showing a message or something it can
    //be used to update the UI
    void OnWrongLetter();
    //Used to initiate TrackableWords with this script, registering a new word with TypableWords's AddWordToList
    //Should be called when this script decides it needs a new word to type
    void Initiate();
}
