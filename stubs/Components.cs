// Stand-in for the Unity engine, not Unity: the built-in components that the game's scripts use.
// They draw and sound nothing; each keeps what was last asked of it, for the start's `show`.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }

    /// <summary>
    /// A blank named placeholder for a sound.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// A blank named placeholder for an image.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public float volume = 1;
        internal AudioClip lastPlayed;
        internal int plays;

        public void Play() => PlayOneShot(clip);

        // A disabled source plays nothing, as in Unity.
        public void PlayOneShot(AudioClip clip)
        {
            if (isActiveAndEnabled)
            {
                lastPlayed = clip;
                plays++;
            }
        }
    }

    public class Animator : Behaviour
    {
        internal string state;
        internal int plays;

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            plays++;
        }
    }

    public class ParticleSystem : Component
    {
        internal int plays;

        public void Play() => plays++;
    }
}
