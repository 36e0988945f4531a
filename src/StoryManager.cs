using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/* Works on specific streams of input
 * Stream - all possible options stored in the input theDialogue Array
 * Received key should feed into one stream direction until key cannot be found in current tree. 
 * E.g. A can feed into sentence A, could be continue with other tree B However B is not satisfied and key was not found in B, so we can remove this tree from our search.
 * Storyline() - number of streams.. accomplished through index to jump. (Need a better way than that but ok) 
 */
public class StoryManager : MonoBehaviour
{
    [SerializeField]
    private string inputToReturn;

    [Header("References")]
    [SerializeField]
    private List<Text> inputOptions = new List<Text>();

    [Header("The Story")]
    [SerializeField]
    private List<Storyline> dialogueList = new List<Storyline>();

    [Header("Debug Parameters")]
    [SerializeField]
    private List<string> possibleReplies = new List<string>();
    [SerializeField]
    private List<int> currentIndexOfEachPossibleReply = new List<int>();
    [SerializeField] 
    private List<int> listOfIndexForPossibleReplies = new List<int>(); //Self explanatory
    private int currentStoryIndex = 0;

    private Regex checkAlphabetical;
    public static StoryManager Instance;

    void Awake()
    {
        // A second StoryManager destroys its own GameObject and returns early, so Instance keeps
        // the first one.
        if(Instance && Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;
        // Matches one ASCII letter; each reply character is tested alone, so markup symbols such
        // as '<' or '=' are never matched against keys.
        checkAlphabetical = new Regex("[a-zA-Z]");
    }

    void Start()
    {
        if (inputOptions == null)
            throw new UnityException("Please assign references to inputOptions");
    }

    public string CheckInput(string letter)
    {
        if (currentStoryIndex >= dialogueList.Count)
            throw new UnityException("Current Index is greater than the size of dialogueList. Check indexToJumps");

        // An empty candidate list marks the start of a dialogue; every reply starts as a candidate
        // with its cursor at 0.
        if(possibleReplies.Count == 0) //First sentence of the dialogue
        { 
            Debug.Log("New dialogue, initialising possible replies and index");
            // This is a new list copied from the array, so pruning candidates leaves the
            // serialized Storyline untouched.
            possibleReplies = new List<string>(dialogueList[currentStoryIndex].thePossibleReplies); //Storyline[CurrentStoryIndex] contains all the possible replies to story
            for (int i = 0; i < possibleReplies.Count; i++)
            {
                currentIndexOfEachPossibleReply.Add(0);
                listOfIndexForPossibleReplies.Add(i);
            }
        }

        //Already on reply path. To simplify, only send to the lists that are finite (listOfIndexForPossibleReplies[])
        Debug.Log("Already on reply path, only check through those");

        //Check through all possible replies
        string firstMatch = null;
        for (int i = 0; i < listOfIndexForPossibleReplies.Count; i++) 
        {
            // The entry at position i is the index into possibleReplies and
            // currentIndexOfEachPossibleReply, not i itself.
            inputToReturn = GetNextAlphabetical(letter, possibleReplies[listOfIndexForPossibleReplies[i]], listOfIndexForPossibleReplies[i]);
            if (inputToReturn == null) //returns null when unable to find matching letter
            {
                // The post-decrement makes the next pass look at the same position again, which
                // now holds the following candidate.
                listOfIndexForPossibleReplies.RemoveAt(i--); //Remove with i--
            }
            else if (firstMatch == null)
            {
                firstMatch = inputToReturn;
            }
        }
        return firstMatch;
    }

    /// <summary>
    /// Compares the key with the first ASCII letter at or after this reply's cursor, then moves the
    /// cursor to the next letter and returns the chunk. It returns null on a mismatch or when no
    /// letter is left. Example: for "Hi!", key "h" returns "H" with the cursor at 1, then key "i"
    /// returns "i!" with the cursor at 2.
    /// </summary>
    private string GetNextAlphabetical(string checkLetter, string theReply, int index)
    {
        //Look through alphabetical combination e.g. '<' but not '<color=yellow>'
        for (int i = currentIndexOfEachPossibleReply[index]; i < theReply.Length; i++)
        {
            //Found current character, Compare if key is correct
            if (checkAlphabetical.IsMatch(theReply[i].ToString()))
            {
                //Current Letter is not correct, destroy search path
                if(theReply[i].ToString().ToLower() != checkLetter)
                {
                    // Only the reply character is lowered, so checkLetter must already be lower
                    // case to match.
                    return null;
                }

                //Check if Letter is correct, check if End of String (e.g. single letter strings)
                if (i == theReply.Length - 1)
                {
                    currentIndexOfEachPossibleReply[index] = i + 1;
                    Debug.LogFormat("Found last letter for reply index {0}", index);
                    return theReply[i].ToString(); //Reached the end, no further action required.
                }

                for (int j = i + 1; j < theReply.Length; j++)
                {
                    int startIndex = -1;
                    if (checkAlphabetical.IsMatch(theReply[j].ToString()))
                    {
                        startIndex = currentIndexOfEachPossibleReply[index];
                        // Both branches differ only in their log text.
                        if(currentIndexOfEachPossibleReply[index] == 0)
                        {
                            Debug.LogFormat("{0} is a letter! Found substring \"{1}\" matching the letter '{2}' for reply index {3}, Length: {4} (starting from 0)", theReply[j], theReply.Substring(i, j - i), checkLetter, index, j-i);
                            currentIndexOfEachPossibleReply[index] = j;
                            return theReply.Substring(startIndex, j - startIndex);
                        } 
                        else
                        {
                            Debug.LogFormat("{0} is a letter! Found substring \"{1}\" matching the letter '{2}' for reply index {3}, Length: {4}", theReply[j], theReply.Substring(i, j - i), checkLetter, index, j - i);
                            currentIndexOfEachPossibleReply[index] = j;
                            return theReply.Substring(startIndex, j - startIndex);
                        }
                    }
                    else if (j == theReply.Length - 1)
                    {
                        Debug.LogFormat("Reached the end of string.. Returning {0}", theReply.Substring(i, theReply.Length - i));
                        // Only non-letters remain, so they are returned along with the matched
                        // letter and the cursor parks on the last index.
                        currentIndexOfEachPossibleReply[index] = j;
                        return theReply.Substring(i, theReply.Length - i); //Reached the end, no further action required.
                    }
                }
            }
        }
        return null; //No alphabetical character left in the reply
    }
}
