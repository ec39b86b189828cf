// Stand-in for Unity (UnityEngine and its UI, Events, EventSystems and SceneManagement modules), which can't be had here.
// It holds only the members that Emblem, its example and its tests call, and does their work without an engine:
// a hierarchy of objects, components, Unity's messages, coroutines on game time, UI events and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Only this test treats a destroyed object as absent. Unity also overloads == and !=, so
        /// there a destroyed object equals null, while here == null stays false.
        /// </summary>
        public static implicit operator bool(Object exists)
        {
            return exists is not null && !exists.destroyed;
        }

        // A component leaves its GameObject; a GameObject leaves its parent and the scene.
        public static void Destroy(Object obj)
        {
            // Destruction happens at once here; Unity waits until the end of the current frame.
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            else if (obj is GameObject gameObject)
            {
                gameObject.components.ForEach(c => c.destroyed = true);
                gameObject.transform.SetParent(null);
                GameObject.Scene.Remove(gameObject);
            }
        }

        // Loading a scene here unloads nothing, so every object already outlives it.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            return GameObject.Scene.ToArray().SelectMany(root => root.transform.Walk<T>(includeInactive)).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform(); // every object here is a UI object
            Attach(transform);
            Scene.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            // Awake runs even when the object is inactive; Unity holds it back until the object is
            // first activated.
            component.SendMessage("Awake");
            return component;
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return transform.Walk<T>(false).ToArray();
        }

        // Unity's messages (Awake, OnTransformChildrenChanged) reach a behaviour's method of that name, public or not.
        internal void SendMessage(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(this, null);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing, unlike Unity's Coroutine handle. The routine stops only when its
            // owner is destroyed, not when the owner's object is deactivated as in Unity.
            Time.Run(this, routine);
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public void SetParent(Transform newParent)
        {
            var oldParent = parent;
            if (oldParent != null)
                oldParent.children.Remove(this);
            else
                GameObject.Scene.Remove(gameObject);
            parent = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            else
                GameObject.Scene.Add(gameObject);
            oldParent?.ChildrenChanged();
            newParent?.ChildrenChanged();
        }

        private void ChildrenChanged()
        {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
                behaviour.SendMessage("OnTransformChildrenChanged");
        }

        public Transform Find(string childName)
        {
            return children.FirstOrDefault(child => child.name == childName);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        internal IEnumerable<T> Walk<T>(bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeSelf)
                return Enumerable.Empty<T>();
            return gameObject.components.OfType<T>().Concat(children.SelectMany(child => child.Walk<T>(includeInactive)));
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 pivot { get; set; }
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }

        // No layout runs here, so there is no size to keep.
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
        }
    }

    public class Animator : Behaviour
    {
    }

    public class CanvasRenderer : Component
    {
        public bool cull { get; set; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color clear => new Color(0, 0, 0, 0);
        public static Color black => new Color(0, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);

        public override string ToString()
        {
            return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return Math.Max(min, Math.Min(max, value));
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();
        private static float now;

        // A coroutine runs at once up to its first yield, then waits on game time; a destroyed owner's coroutines stop.
        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            // A yield other than WaitForSeconds, null included, is due at once and runs at the
            // next Advance; Unity resumes it a frame later.
            if (routine.MoveNext())
                waiting.Add((owner, routine, now + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f)));
        }

        // Stand-in only: Unity moves game time on by itself every frame. Here the example and the tests call this
        // to let that many seconds of game time pass, running the coroutines that fall due, in order.
        public static void Advance(float seconds)
        {
            var end = now + seconds;
            while (waiting.Count > 0 && waiting.Min(w => w.due) <= end)
            {
                var next = waiting.OrderBy(w => w.due).First();
                waiting.Remove(next);
                now = Math.Max(now, next.due);
                if (next.owner)
                    Run(next.owner, next.routine);
            }
            now = end;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEventBase<TCall> where TCall : Delegate
    {
        protected readonly List<TCall> calls = new List<TCall>();

        public void AddListener(TCall call)
        {
            calls.Add(call);
        }

        public void RemoveListener(TCall call)
        {
            calls.Remove(call);
        }

        public void RemoveAllListeners()
        {
            calls.Clear();
        }
    }

    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke()
        {
            foreach (var call in calls.ToArray())
                call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerEnter, PointerExit }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers { get; } = new List<Entry>();

        public void OnPointerEnter(PointerEventData eventData)
        {
            Execute(EventTriggerType.PointerEnter, eventData);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Execute(EventTriggerType.PointerExit, eventData);
        }

        private void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (var entry in triggers.Where(entry => entry.eventID == id).ToArray())
                entry.callback.Invoke(eventData);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // The scene's objects are built by the caller beforehand; loading tells those who listen.
        public static void LoadScene(string sceneName)
        {
            // Listeners run inside this call; Unity finishes a load and raises sceneLoaded in a
            // later frame.
            sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        public float pixelsPerUnitMultiplier { get; set; } = 1;
    }

    /// <summary>
    /// Unity's ColorBlock also has disabledColor, colorMultiplier and fadeDuration, which are
    /// absent here.
    /// </summary>
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color selectedColor { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public enum Transition { None, ColorTint }

        public Transition transition { get; set; } = Transition.ColorTint;

        /// <summary>
        /// Starts with every state colour clear, whereas Unity starts a Selectable with its default
        /// white and grey block.
        /// </summary>
        public ColorBlock colors { get; set; }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Scrollbar : Selectable
    {
    }

    public class Toggle : Selectable
    {
    }
}
