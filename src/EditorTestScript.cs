using UnityEngine;

public class EditorTestScript : MonoBehaviour
{
    private int A = (int)KeyCode.A;
    private int Z = (int)KeyCode.Z;
    // Start is called before the first frame update
    void Start()
    {
        // The component removes itself on the first frame, so its Update input polling only runs
        // until then.
        Destroy(this);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.anyKeyDown)
        {
            // Codes 97 to 122 are the KeyCode values for a to z. The char cast gives the lowercase
            // letter.
            for(int i = A; i <= Z; i++) //A-Z keys
            {
                if (Input.GetKeyDown((KeyCode)i))
                {
                    Keyboard.Instance.FingerUpOnKey(((char)i).ToString());
                }
            }
        }
        //shift
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            Keyboard.Instance.ToggleCaps();
        }
    }
}
