using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles the scenes, also puts up a loading panel when changing (blocks the buttons)
/// </summary>
public class MySceneManager : MonoBehaviour
{
    #region Enums
    /// <summary>
    /// Values are build indices and are cast directly to and from SceneManager build indices, so
    /// the order must match the build settings.
    /// </summary>
    public enum Scenes
    {
        Splash = 0,
        Menu,
        Customisation,
        Map,
        Fishing,
        Harvesting,
        Learning,
        Spelunking,
        Copying,
        Shopping
    }
    #endregion

    #region Fields
    // keep track of current active scene
    public Scenes currentScene;

    // keep track of which scenes are loading, so we don't load the same scene twice
    private List<int> loadingScenes;
    // keep track of all the scenes loaded, so we don't switch to an unloaded scene
    private List<int> loadedScenes;
    // keep track of the current coroutine to stop it if sceneChange is called again
    private Coroutine sceneAttemptChange;
    // use async so we can enable scene changing, and also so it doesn't pause the game
    private AsyncOperation operation;
    #endregion

    public GameObject loadingPanel;

    public static MySceneManager Instance;

    /// <summary>
    /// Only the first instance persists across scenes; later copies remove themselves.
    /// </summary>
    void Awake()
    {
        if (Instance != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        Instance = this;

        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        loadingScenes = new List<int>();
        loadedScenes = new List<int>();

        currentScene = (Scenes)SceneManager.GetActiveScene().buildIndex;

        if(currentScene == Scenes.Splash)
        {
            // The splash scene immediately starts loading the menu in the background.
            StartCoroutine(LoadSceneASync((int)Scenes.Menu));
        }

        // Subscribed after the lists exist so the handler never sees uninitialised state.
        SceneManager.activeSceneChanged += OnSceneChanged;
    }

    /// <summary>
    /// Puts down the loading panel after changing scene, and also updates the current scene
    /// </summary>
    /// <param name="previous">The scene before</param>
    /// <param name="curent">The scene loaded</param>
    private void OnSceneChanged(Scene previous, Scene curent)
    {
        loadingPanel.SetActive(false);
        currentScene = (Scenes)SceneManager.GetActiveScene().buildIndex;
    }

    /// <summary>
    /// Changes scene
    /// </summary>
    /// <param name="index">The index of scene to transition into</param>
    public void LoadScene(int index)
    {
        // The panel stays up until OnSceneChanged hides it after activation.
        loadingPanel.SetActive(true);
        // we want to queue up the latest scene we wanted to load
        // so if we are changing scene, we want to stop the first scene from
        // executing loading it, and we want to restart the coroutine for the latest scene
        if(sceneAttemptChange != null)
        {
            // Only the coroutine waiting for the scene is stopped; a load already started keeps
            // running and stays in loadingScenes.
            StopCoroutine(sceneAttemptChange);
            sceneAttemptChange = null;
        }
        sceneAttemptChange = StartCoroutine(TryChangingScene(index));
    }

    /// <summary>
    /// Loads and changes scene seamlessly, to change scenes use <see cref="LoadScene(int)"/>
    /// </summary>
    /// <param name="index">Index of scene to change to</param>
    /// <returns>Coroutine stuff<see cref="IEnumerator"/></returns>
    private IEnumerator TryChangingScene(int index)
    {
        // if the scene is not loading, start loading it
        if (!loadingScenes.Contains(index))
        {
            // If the scene is already loading, this waits on the existing load instead of starting
            // a second one.
            StartCoroutine(LoadSceneASync(index));
        }

        // Wait until it's loaded
        while (!loadedScenes.Contains(index))
        {
            yield return null;
        }

        // if scene has loaded, let it through, and remove the stuff from the queue
        operation.allowSceneActivation = true;
        // Clearing both entries lets the same scene be loaded again later.
        loadingScenes.Remove(index);
        loadedScenes.Remove(index);
        sceneAttemptChange = null;

        yield break;
    }

    /// <summary>
    /// Loads scene
    /// </summary>
    /// <param name="index">Scene index</param>
    /// <returns>Coroutine stuff <see cref="IEnumerator"/></returns>
    private IEnumerator LoadSceneASync(int index)
    {
        loadingScenes.Add(index);
        // this is debug for people to know if it loaded at all
        Debug.LogFormat("Loading scene {0}", index);

        // operation holds only the latest load, so activation applies to whichever scene was
        // requested last.
        operation = SceneManager.LoadSceneAsync(index);
        // setting this false lets us choose when we want to change the scene
        operation.allowSceneActivation = false;

        // With activation held back, progress stops at 0.9 once the scene is loaded.
        while (operation.progress < 0.9f)
        {
            yield return null;
        }

        Debug.LogFormat("Scene {0} loaded", index);
        loadedScenes.Add(index);
        yield break;
    }

    /// <summary>
    /// With skipCheck false, the first "Back Panel" found as a direct child of any canvas is shown
    /// instead of navigating; confirming it should pass true to navigate.
    /// </summary>
    public void BackButton(bool skipCheck = false)
    {
        if(!skipCheck)
        {
            GameObject backPanel = null;
            // Get back panel
            foreach(var canvas in FindObjectsOfType<Canvas>())
            {
                // Only direct children are searched, so a nested panel is not found.
                var search = canvas.transform.FindChild("Back Panel");

                backPanel = search == null ? null : search.gameObject;

                if (backPanel != null)
                {
                    break;
                }
            }

            // If back panel is found, pop it up and return
            if (backPanel != null)
            {
                backPanel.SetActive(true);
                return;
            }
        }
        // If back panel is not found, carry on as per usual
        switch (currentScene)
        {
            // Scenes not listed here ignore the back key once no panel is found.
            case Scenes.Customisation:  // Things that take you to menu
            case Scenes.Map:
                LoadScene((int)Scenes.Menu);
                break;
            case Scenes.Menu:   // Quits the game
                Application.Quit();
                break;
            case Scenes.Fishing:    // Back to map
                LoadScene((int)Scenes.Map);
                break;
        }
    }

    void Update()
    {
        // The Escape key also acts as the Android back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackButton();
        }
    }
}
