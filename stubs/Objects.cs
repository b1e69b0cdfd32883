// Stand-in for Unity's object model (Object, GameObject, Component, Transform, Behaviour, MonoBehaviour): written from the game's calls, not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform source = Owner(original).transform;
            return Instantiate(original, source.position, source.rotation);
        }

        // copies the whole hierarchy; fields that point inside it point at the copies
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(Owner(original), map);
            copy.name += "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.rotation = rotation;
            foreach (MonoBehaviour behaviour in map.Values.OfType<MonoBehaviour>())
                Remap(behaviour, map);
            Host.Wake(copy);
            return (T)map[original];
        }

        /// <summary>
        /// Destroying a component removes its whole GameObject in this stub, whereas Unity removes
        /// only that component. The removal happens in the first Host.Frame whose time has reached
        /// now plus t.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            Host.destroys.Add((Owner(obj), Host.Now + t));
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.Live<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.Live<T>().ToArray();
        }

        static GameObject Owner(Object obj)
        {
            return obj as GameObject ?? ((Component)obj).gameObject;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            foreach (Component component in source.components.Skip(1))
            {
                var twin = (Component)component.MemberwiseClone();
                twin.gameObject = copy;
                twin.Copied();
                copy.components.Add(twin);
                map[component] = twin;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        static void Remap(MonoBehaviour behaviour, Dictionary<Object, Object> map)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(behaviour);
                    if (value is Object obj && map.TryGetValue(obj, out Object twin))
                        field.SetValue(behaviour, twin);
                    if (value is Object[] array)
                    {
                        var copied = (Object[])array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                            if (copied[i] != null && map.TryGetValue(copied[i], out Object element))
                                copied[i] = element;
                        field.SetValue(behaviour, copied);
                    }
                }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal bool inScene = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating sends no OnDisable, and activating sends no OnEnable; both are sent in
        /// Unity. Activating here only wakes behaviours not yet awoken.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value)
                Host.Wake(this);
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Tree(true).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        // itself, then its children, depth first
        internal IEnumerable<GameObject> Tree(bool activeOnly)
        {
            if (activeOnly && !active)
                yield break;
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject g in child.gameObject.Tree(activeOnly))
                    yield return g;
        }

        /// <summary>
        /// Only an exact name matches in this stub. Unity also reads a name containing slashes as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.Scene().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.Scene().FirstOrDefault(g => g.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        // a copy made by Instantiate drops what belongs to the original
        internal virtual void Copied()
        {
        }
    }

    // a child's world position is its parent's plus its localPosition; rotation and scale are not composed
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Attach(newParent);
            position = world;
        }

        internal void Attach(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here, so changing it calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal override void Copied()
        {
            awoken = false;
            started = false;
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartRoutine(this, routine, null);
        }

        public void StartCoroutine(string methodName)
        {
            var routine = (IEnumerator)GetType().GetMethod(methodName, Host.Any).Invoke(this, null);
            Host.StartRoutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Host.Routine routine in Host.routines.Where(r => r.owner == this && r.name == methodName))
                routine.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add((this, methodName, Host.Now + time));
        }
    }
}
