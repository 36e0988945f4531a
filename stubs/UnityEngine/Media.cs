// Stand-in for the Unity engine (not the engine): animator clips and events, audio that records what it
// plays, placeholder sprites, 2D trigger colliders, line renderers and canvases.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    /// <summary>Plays clips the host defines per state; events are sent to the object by name.</summary>
    public class Animator : Behaviour
    {
        public class Clip
        {
            public float length = 1;
            public bool loop;
            public (float time, string function)[] events = new (float, string)[0];
        }

        public Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        public float speed = 1;
        [System.NonSerialized] public string state;
        [System.NonSerialized] public int plays;
        [System.NonSerialized] bool playing;
        [System.NonSerialized] float seconds;

        public void AddClip(string stateName, float length, bool loop, params (float time, string function)[] events) =>
            clips[stateName] = new Clip { length = length, loop = loop, events = events };

        Clip Current => clips[state];

        /// <summary>A state with no clip is warned of and the current state kept, as the engine does.</summary>
        public void Play(string stateName)
        {
            if (!clips.ContainsKey(stateName))
            {
                Debug.Log("Warning: the animator of " + name + " has no state " + stateName);
                return;
            }
            state = stateName;
            seconds = 0;
            playing = true;
            plays++;
        }

        public void Stop() => playing = false;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { normalizedTime = state == null ? 0 : seconds / Current.length };

        internal void Advance(float deltaTime)
        {
            if (!playing || state == null) return;
            Clip clip = Current;
            float from = seconds;
            seconds += deltaTime * speed;
            int play = plays;
            int lastPass = clip.loop ? (int)(seconds / clip.length) : 0;
            for (int pass = (int)(from / clip.length); pass <= lastPass; pass++)
                foreach (var e in clip.events.OrderBy(e => e.time))
                {
                    float at = pass * clip.length + e.time;
                    if (at < from || at >= seconds) continue;
                    gameObject.SendMessage(e.function);
                    if (plays != play || !this) return;
                }
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length = 1)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public void Play() => Record(clip);
        public void PlayOneShot(AudioClip oneShot) => Record(oneShot);

        void Record(AudioClip played)
        {
            if (played != null) Engine.sounds.Add((this, played));
        }
    }

    /// <summary>A placeholder for art: a sprite is only its name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>A box centred on the object's position, checked each frame for 2D trigger contacts.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    public class LineRenderer : Component
    {
        public int numPositions;
        public void SetPositions(Vector3[] positions) { }
    }

    public class Canvas : Behaviour
    {
        /// <summary>Text layout is worked out when it is read, so there is nothing to force.</summary>
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Component
    {
        float opacity = 1;
        public float alpha { get => opacity; set => opacity = Mathf.Clamp01(value); }
        public bool blocksRaycasts = true;
    }
}
