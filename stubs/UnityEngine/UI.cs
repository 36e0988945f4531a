// Stand-in for the Unity engine (not the engine): UI components, events and pointer triggers, and the
// scene manager over the host's build list.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (var call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public struct UILineInfo
    {
        public int startCharIdx;
    }

    public class TextGenerator
    {
        public IList<UILineInfo> lines;
    }

    /// <summary>
    /// Lays its text out by a plain word wrap, without rich-text tags, at a glyph width of half the
    /// font size across the width of its rect (no wrap when the rect has no width).
    /// </summary>
    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;

        public float preferredHeight => Lines().Count * fontSize;
        public TextGenerator cachedTextGenerator => new TextGenerator { lines = Lines() };

        List<UILineInfo> Lines()
        {
            string plain = Regex.Replace(text ?? "", "</?(color|b|i|size)(=[^>]*)?>", "");
            float width = ((RectTransform)transform).sizeDelta.x;
            int perLine = width > 0 ? Math.Max(1, (int)(width / (fontSize / 2f))) : int.MaxValue;
            var lines = new List<UILineInfo> { new UILineInfo() };
            int start = 0, lastSpace = -1;
            for (int i = 0; i < plain.Length; i++)
            {
                if (plain[i] == '\n' || i - start >= perLine)
                {
                    start = plain[i] == '\n' || plain[i] == ' ' ? i + 1 : lastSpace >= start ? lastSpace + 1 : i;
                    if (start < plain.Length) lines.Add(new UILineInfo { startCharIdx = start });
                }
                if (plain[i] == ' ') lastSpace = i;
            }
            return lines;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Slider : Behaviour
    {
        public class SliderEvent : UnityEvent<float> { }

        float current;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get => current;
            set
            {
                // Always clamped to 0..1, as this stub has no minValue or maxValue; Unity clamps
                // to those limits, which default to 0 and 1.
                float clamped = Mathf.Clamp01(value);
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(current);
            }
        }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() => Engine.activeScene;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (!Engine.buildList.ContainsKey(sceneBuildIndex))
            {
                Debug.Log("Scene with build index " + sceneBuildIndex + " couldn't be loaded: it is not in the build list.");
                return null;
            }
            var operation = new AsyncOperation { sceneIndex = sceneBuildIndex };
            Engine.loads.Add(operation);
            return operation;
        }

        /// <summary>
        /// Only a name that parses as a build index loads; any other name is tried as index -1 and
        /// fails unless -1 is in the build list, while Unity looks scenes up by name or path.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) =>
            int.TryParse(sceneName, out int index) ? LoadSceneAsync(index) : LoadSceneAsync(-1);
    }
}
