// Stand-in for the engine's GameObject. Scenes and prefabs are not written: GameObject.Find of a
// missing name gives an object that compares equal to null until the code uses it; then it becomes
// a real, empty object under that name and path. GetComponent of a component the object lacks adds
// a blank one (what the prefab would have carried).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A missing object keeps its parent and path and stays off the roots until Use runs, which
    /// finds or builds each parent along the path and hooks the object in. Most public members call
    /// Use first, so even reading a property makes the object real.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform trans;
        internal bool activeSelfFlag = true;
        internal bool keep, asset, colliderRemoved;
        string tagName = "Untagged";

        // Set while the object stands for a missing one: where it would sit once used.
        Transform pendingParent;
        string pendingPath;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            base.name = name;
            trans = new Transform();
            trans.go = this;
            components.Add(trans);
            if (inScene) Engine.roots.Add(trans);
        }

        internal static GameObject Missing(Transform parent, string path)
        {
            GameObject g = new GameObject(path.Split('/').Last(), false);
            g.pendingParent = parent;
            g.pendingPath = path;
            return g;
        }

        internal override bool IsNullLike { get { return destroyed || pendingPath != null; } }

        // Makes a missing object real the first time the code uses it.
        internal GameObject Use()
        {
            if (pendingPath == null) return this;
            string[] parts = pendingPath.Split('/');
            Transform parent = pendingParent;
            pendingPath = null;
            pendingParent = null;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                Transform next = parent == null ? Engine.FindPath(parts[i]) : parent.ChildNamed(parts[i], false);
                if (next == null) next = new GameObject(parts[i], parent == null).transform;
                if (parent != null) next.SetParent(parent, false);
                parent = next;
            }
            if (parent == null) Engine.roots.Add(trans);
            else trans.SetParent(parent, false);
            return this;
        }

        public override string name { get { return base.name; } set { Use(); base.name = value; } }
        public Transform transform { get { Use(); return trans; } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public GameObject gameObject { get { return Use(); } }
        internal Transform RawTransform { get { return trans; } }

        public string tag { get { Use(); return tagName; } set { Use(); tagName = value; } }

        public bool activeSelf { get { Use(); return activeSelfFlag; } }
        public bool activeInHierarchy { get { Use(); return activeSelfFlag && !asset && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            Use();
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            if (was != activeInHierarchy) Engine.ActivationChanged(trans, value);
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        public Component GetComponent(Type type)
        {
            Use();
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type)) return null;
            return AddComponent(type);
        }

        /// <summary>The component if the object has it; no blank one is added.</summary>
        internal T Existing<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault(c => !c.destroyed);
        }

        public Component GetComponent(string type) { return GetComponent(Engine.TypeNamed(type)); }

        public T GetComponentInChildren<T>() where T : Component
        {
            Use();
            foreach (Transform t in Engine.Subtree(trans))
                if (t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components)
                        if (!c.destroyed && c is T found) return found;
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string type) { return AddComponent(Engine.TypeNamed(type)); }

        public Component AddComponent(Type type)
        {
            Use();
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is Collider) colliderRemoved = false;
            Engine.Added(c);
            return c;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Use();
            bool received = false;
            // Unlike Unity, which sends no message to an inactive object, this stub calls every
            // live script on the object whether or not the object is active.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed && Engine.Call(c, methodName, value, true)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        public static GameObject Find(string path)
        {
            Transform t = Engine.FindPath(path);
            return t != null ? t.gameObject : Missing(null, path);
        }
    }
}
