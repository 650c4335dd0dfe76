// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform, HideInInspector, WaitForSeconds): only the
// members that the game's scripts call, plus the few that the example needs to build a scene.
// EngineLoop sends the scripts their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static implicit operator bool(Object o) => Alive(o);

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Unlike Unity, where a destroyed object also equals null through Equals, this stub
        /// compares references only, so a destroyed object's Equals(null) is false.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) =>
            Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = Copy(original, null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            EngineLoop.Refresh(clone);
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.components.Clear();
            foreach (var component in original.components)
            {
                copy.Attach(component.Copy());
            }
            copy.transform.parent = parent;
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        /// <summary>Destroyed at the end of the frame, or once t seconds of game time have passed.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            EngineLoop.destroys.Add((obj, Time.time + t));
        }

        public static T FindObjectOfType<T>() where T : Object =>
            GameObject.Active.SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AddComponent<Transform>();
            EngineLoop.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            return component;
        }

        // A RectTransform added to an object takes the place of its Transform.
        internal void Attach(Component component)
        {
            component.gameObject = this;
            if (component is Transform && components.Count > 0)
                components[0] = component;
            else
                components.Add(component);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            EngineLoop.Refresh(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        internal static IEnumerable<GameObject> Active => EngineLoop.objects.Where(g => g.activeInHierarchy).ToArray();

        public static GameObject Find(string name) => Active.FirstOrDefault(g => g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Active.FirstOrDefault(g => g.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Active.Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal bool awoken, started, enabledBefore;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>This object's components and those of its active children, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform transform, List<T> found)
        {
            found.AddRange(transform.gameObject.GetComponents<T>());
            foreach (var child in transform.children.Where(c => c.gameObject.activeInHierarchy))
            {
                Collect(child, found);
            }
        }

        internal virtual Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = copy.enabledBefore = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            EngineLoop.invokes.Add(new EngineLoop.Invocation(this, methodName, Time.time + time, repeatRate));

        public void CancelInvoke() => EngineLoop.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));

        /// <summary>
        /// Unlike Unity, which returns a Coroutine handle, this stub returns nothing, so a running
        /// routine cannot be kept or stopped by handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => EngineLoop.Resume(this, routine);
    }

    public class Transform : Component
    {
        Vector3 angles;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        /// <summary>
        /// Unlike Unity, where a child's position follows its parent, this stub stores a plain
        /// world value, so moving or turning a parent leaves its children where they were.
        /// </summary>
        public Vector3 position { get; set; }

        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        static float Wrap(float angle) => (angle % 360 + 360) % 360;

        public Quaternion rotation
        {
            get => Quaternion.Euler(angles.x, angles.y, angles.z);
            set => eulerAngles = value.eulerAngles;
        }

        /// <summary>
        /// Unlike Unity, which uses the whole rotation, this stub builds the axis from the z angle
        /// alone, so any x or y rotation is ignored here and in Translate.
        /// </summary>
        public Vector3 up => new Vector3(-Mathf.Sin(angles.z * Mathf.Deg2Rad), Mathf.Cos(angles.z * Mathf.Deg2Rad), 0);

        Vector3 right => new Vector3(up.y, -up.x, 0);

        /// <summary>Moves in the object's own axes, as Unity's default Space.Self does.</summary>
        public void Translate(Vector3 translation)
        {
            position += right * translation.x + up * translation.y + new Vector3(0, 0, translation.z);
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];

        internal override Component Copy()
        {
            var copy = (Transform)base.Copy();
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    public class HideInInspector : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
