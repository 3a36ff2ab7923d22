// Stand-in for the Unity engine's packages, which are not rebuilt: UI, TextMeshPro, audio mixer,
// scene management, events and playables.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Behaviour
    {
        public string text;
    }

    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        // The snapshot now current, and the time of the transition to it.
        public static AudioMixerSnapshot current;
        public static float transitionTime;

        public void TransitionTo(float timeToReach)
        {
            current = this;
            transitionTime = timeToReach;
            Debug.Log("Snapshot: " + name + " over " + timeToReach + " s");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene asked for, -1 until one is; the other scenes are not part of this code.
        public static int requestedScene = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Clear();
            requestedScene = sceneBuildIndex;
            Debug.Log("LoadScene: " + sceneBuildIndex);
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
    }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector
    {
    }
}
