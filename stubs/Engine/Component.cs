// Stand-in for the engine's Component, Transform, Behaviour and MonoBehaviour: the hierarchy,
// coroutines by name or enumerator, Invoke, and the messages the engine sends to scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal override bool IsNullLike { get { return destroyed || go.IsNullLike; } }

        public GameObject gameObject { get { return go.gameObject; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (go.activeInHierarchy && awoken) Engine.Call(this, value ? "OnEnable" : "OnDisable", null, false);
            }
        }
        internal bool awoken, started;
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal string methodName;
        internal MonoBehaviour owner;
        internal bool done, stopped;
        internal object waitingOn;
        internal float resumeAt;
    }

    public class YieldInstruction { }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = (IEnumerator)Engine.Invoke(this, methodName, value);
            return Engine.StartCoroutine(this, routine, methodName);
        }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos, localScl = Vector3.one;
        Quaternion localRot = Quaternion.identity;
        public Vector3 localPosition { get { go.Use(); return localPos; } set { go.Use(); localPos = value; } }
        public Vector3 localScale { get { go.Use(); return localScl; } set { go.Use(); localScl = value; } }
        public Quaternion localRotation { get { go.Use(); return localRot; } set { go.Use(); localRot = value; } }

        public Transform parent
        {
            get { go.Use(); return parentT; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            go.Use();
            if (!ReferenceEquals(newParent, null)) newParent.go.Use();
            Vector3 world = position;
            bool wasActive = go.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            else Engine.roots.Remove(this);
            parentT = newParent;
            if (parentT != null) parentT.children.Add(this);
            else Engine.roots.Add(this);
            if (worldPositionStays) position = world;
            if (wasActive != go.activeInHierarchy) Engine.ActivationChanged(this, !wasActive);
        }

        public Vector3 position
        {
            // Adds only the parent's position, so a parent's scale and rotation never move the
            // child in this stub, unlike Unity, where the world position goes through the parent's
            // whole transform.
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }
        /// <summary>
        /// Gives the local rotation in this stub, unlike Unity, where rotation combines the
        /// rotations of all parents.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        /// <summary>
        /// Only subtracts the world position and ignores rotation and scale, unlike Unity, which
        /// applies the full inverse transform.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 p) { return p - position; }

        internal Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { go.Use(); return children.Count; } }
        public Transform GetChild(int index) { go.Use(); return children[index]; }
        public void DetachChildren() { go.Use(); foreach (Transform c in children.ToList()) c.SetParent(null); }

        internal Transform ChildNamed(string childName, bool activeOnly)
        {
            return children.FirstOrDefault(c => !c.destroyed && !c.go.destroyed && c.go.name == childName);
        }

        // A child path that is missing gives an object that compares equal to null until used.
        public Transform Find(string path)
        {
            go.Use();
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.ChildNamed(part, false);
                if (t == null) return GameObject.Missing(this, path).RawTransform;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }

        public IEnumerator GetEnumerator() { go.Use(); return children.ToList().GetEnumerator(); }
    }
}
