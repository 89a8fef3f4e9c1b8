// Stand-in for the Unity engine: UnityEngine.UI, TMPro, UnityEngine.SceneManagement and
// UnityEngine.Serialization, as far as the scripts use them.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private Action _calls;

            public void AddListener(Action call) => _calls += call;

            /// <summary>
            /// The click: the host calls it.
            /// </summary>
            public void Invoke() => _calls?.Invoke();
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Additive
    }

    public static class SceneManager
    {
        /// <summary>
        /// The host registers here, under its name, what builds each scene.
        /// </summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static void LoadScene(string sceneName, LoadSceneMode mode) => Scenes[sceneName]();
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAs : Attribute
    {
        public FormerlySerializedAs(string oldName)
        {
        }
    }
}
