/*
 * These tests cover typing rules in isolation. Each one builds a bare scene holding a Keyboard and
 * a TypableWords, registers words with Recorder callbacks, and presses keys through FingerUpOnKey.
 * Parallel runs are disabled because Engine and the Instance singletons are shared by every test.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TypingRulesTests
{
    /// <summary>
    /// Logs callbacks in order, recording "complete" instead of "correct" for the letter that
    /// finishes the word.
    /// </summary>
    class Recorder : ITrackableWord
    {
        public List<string> calls = new List<string>();
        public void OnCorrectLetter(bool complete) => calls.Add(complete ? "complete" : "correct");
        public void OnWrongLetter() => calls.Add("wrong");
        public void Initiate() { }
    }

    static Keyboard BuildKeyboard()
    {
        // Clears scenes and objects left over from a previous test before this test's scene is
        // added.
        Engine.Reset();
        Engine.AddScene(0, () =>
        {
            var keyboard = new GameObject("Keyboard").AddComponent<Keyboard>();
            new GameObject("Tap").AddComponent<AudioSource>().transform.SetParent(keyboard.transform);
            keyboard.alphabetParent = new GameObject("Alphabet");
            keyboard.symbolsParent = new GameObject("Symbols");
            keyboard.capitaliseButtonImage = new GameObject("Shift").AddComponent<Image>();
            // An empty array, so toggling caps relabels nothing.
            keyboard.textToCapitalise = new Text[0];
            new GameObject("TypableWords").AddComponent<TypableWords>();
        });
        Engine.LoadScene(0);
        // Keyboard.Instance is read only after the scene is loaded and one frame of 1/30 s has
        // run.
        Engine.Frame(1 / 30f);
        return Keyboard.Instance;
    }

    static (WordToTrack, Recorder) Register(string word)
    {
        var recorder = new Recorder();
        var tracked = new WordToTrack(recorder, word, Color.white, Color.white);
        TypableWords.Instance.AddWordToList(tracked);
        return (tracked, recorder);
    }

    static void Press(Keyboard keyboard, string keys)
    {
        // Each character goes in as a one-letter string, the same as releasing that key.
        foreach (char key in keys) keyboard.FingerUpOnKey(key.ToString());
    }

    [Fact]
    public void OnlyTheFirstRegisteredWordReceivesKeys()
    {
        var keyboard = BuildKeyboard();
        var (_, first) = Register("cat");
        var (_, second) = Register("dog");

        // "c" matches cat's first letter and "d" is wrong for cat, while dog gets no calls at all.
        Press(keyboard, "cd");

        Assert.Equal(new[] { "correct", "wrong" }, first.calls);
        Assert.Empty(second.calls);
    }

    [Fact]
    public void RightKeysAdvanceToCompletionAndWrongKeysDoNot()
    {
        var keyboard = BuildKeyboard();
        var (word, recorder) = Register("cat");

        Press(keyboard, "cxa");
        // The wrong "x" neither advanced nor reset the word, so after "c" and "a" only "t"
        // remains.
        Assert.Equal("t", word.nextLetterNeeded());
        Press(keyboard, "t");

        Assert.Equal(new[] { "correct", "wrong", "correct", "complete" }, recorder.calls);
    }

    [Fact]
    public void WithCapsOnTheKeyboardSendsCapitalsThatNoLongerMatch()
    {
        var keyboard = BuildKeyboard();
        var (word, recorder) = Register("cat");

        keyboard.ToggleCaps();
        // With caps on, "c" arrives as a capital, is counted wrong, and the word still waits for
        // "c".
        Press(keyboard, "c");

        Assert.Equal(new[] { "wrong" }, recorder.calls);
        Assert.Equal("c", word.nextLetterNeeded());
    }
}
