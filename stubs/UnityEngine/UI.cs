// Stand-in for the Unity engine (not Unity's code): UI placeholders, events, the event system and
// scene management.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>Listeners called in the order they were added.</summary>
    public class UnityEvent : ICopyOnInstantiate
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
            {
                try
                {
                    call();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        object ICopyOnInstantiate.CopyFor(Func<Object, Object> remap)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            copy.listeners.AddRange(listeners);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        /// <summary>
        /// SetNativeSize does nothing in this stub. In Unity it resizes the RectTransform to the
        /// sprite's native pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The current selection: the button being clicked, else null.</summary>
    public class EventSystem
    {
        internal GameObject selected;
        /// <summary>
        /// In this stub there is one shared instance from the start, and it is never null. In
        /// Unity, EventSystem.current is null until an EventSystem component is active.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();
        public GameObject currentSelectedGameObject => selected;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal sealed class Data
        {
            public string name;
            public bool isLoaded;
        }

        internal readonly Data data;
        internal Scene(Data data) { this.data = data; }

        public string name => data?.name;
        public bool isLoaded => data != null && data.isLoaded;

        public GameObject[] GetRootGameObjects()
        {
            Data d = data;
            return Engine.AllSceneObjects().Where(g => g.transform.parent == null && g.sceneData == d).ToArray();
        }

        public static bool operator ==(Scene a, Scene b) => a.data == b.data;
        public static bool operator !=(Scene a, Scene b) => a.data != b.data;
        public override bool Equals(object o) => o is Scene s && s.data == data;
        public override int GetHashCode() => data?.GetHashCode() ?? 0;
    }

    public class AsyncOperation : YieldInstruction { }

    /// <summary>Scenes come from the builders that the start registers; loading and unloading take
    /// effect at the end of the frame that asks for them.</summary>
    public static class SceneManager
    {
        public static int sceneCount => Engine.loadedScenes.Count;
        public static Scene GetSceneAt(int index) => new Scene(Engine.loadedScenes[index]);
        public static Scene GetSceneByName(string name) => new Scene(Engine.loadedScenes.LastOrDefault(s => s.name == name));

        /// <summary>Moves a root object (and its children) into the scene.</summary>
        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            // This stub silently ignores a child object or a scene that is not loaded. Unity
            // refuses to move a non-root object or to move into an unloaded scene, and reports an
            // error.
            if (go.transform.parent == null && scene.isLoaded)
                go.sceneData = scene.data;
            Engine.Version++;
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.QueueScene(sceneName, mode, false);

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Engine.QueueScene(sceneName, LoadSceneMode.Additive, true);
            return new AsyncOperation();
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene) => UnloadSceneAsync(scene.name);
    }
}
