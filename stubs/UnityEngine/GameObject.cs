// Stand-in for the Unity engine: GameObject, Component and Transform, with the hierarchy, activation
// and the world pose worked out through the parents.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform, false);
            EngineLoop.s_Roots.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_Active; }
        }

        public bool activeInHierarchy
        {
            get { return m_Active && !m_Destroyed && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            m_Active = value;
            EngineLoop.ActivationChanged(this, was);
        }

        internal void Attach(Component c, bool wake)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (wake && (object)mb != null && activeInHierarchy)
                EngineLoop.Enable(mb);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c, true);
            return c;
        }

        public T GetComponent<T>()
        {
            T[] all = GetComponents<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in m_Components)
            {
                if (c is T && !c.m_Destroyed)
                    found.Add((T)(object)c);
            }
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            EngineLoop.Walk(this, !includeInactive, delegate (GameObject go) { found.AddRange(go.GetComponents<T>()); });
            return found.ToArray();
        }

        internal override void DestroyNow()
        {
            bool was = activeInHierarchy;
            m_Active = false;
            EngineLoop.ActivationChanged(this, was);
            EngineLoop.Walk(this, false, delegate (GameObject go) {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components)
                    c.m_Destroyed = true;
            });
            transform.Reparent(null);
            EngineLoop.s_Roots.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        internal override void DestroyNow()
        {
            m_GameObject.m_Components.Remove(this);
            EngineLoop.StopCoroutines(this);
            base.DestroyNow();
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform m_Parent;
        readonly List<Transform> m_Children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; }
        public Vector3 localScale { get; set; }

        public Transform()
        {
            localRotation = Quaternion.identity;
            localScale = Vector3.one;
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        /// <summary>
        /// Keeps the world position and rotation; the object wakes or sleeps if its activity in
        /// the hierarchy changes.
        /// </summary>
        public void SetParent(Transform p)
        {
            // Only position and rotation are carried over, so a parent with a scale other than one
            // changes the child's size in the world, unlike Unity, which also keeps the world
            // scale as closely as it can.
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            Reparent(p);
            position = pos;
            rotation = rot;
            EngineLoop.ActivationChanged(gameObject, was);
        }

        internal void Reparent(Transform p)
        {
            if ((object)m_Parent != null)
                m_Parent.m_Children.Remove(this);
            else
                EngineLoop.s_Roots.Remove(gameObject);
            m_Parent = p;
            if ((object)p != null)
                p.m_Children.Add(this);
            else if (!m_Destroyed)
                EngineLoop.s_Roots.Add(gameObject);
        }

        public Vector3 localEulerAngles
        {
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return (object)m_Parent == null ? localPosition : m_Parent.PointToWorld(localPosition); }
            set { localPosition = (object)m_Parent == null ? value : m_Parent.PointToLocal(value); }
        }

        public Quaternion rotation
        {
            get { return (object)m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        Vector3 PointToWorld(Vector3 p)
        {
            Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return (object)m_Parent == null ? q : m_Parent.PointToWorld(q);
        }

        Vector3 PointToLocal(Vector3 w)
        {
            Vector3 q = (object)m_Parent == null ? w : m_Parent.PointToLocal(w);
            q = Quaternion.Inverse(localRotation) * (q - localPosition);
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }

        /// <summary>
        /// Turns about an axis in local space.
        /// </summary>
        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        public Transform Find(string n)
        {
            // Only direct children whose name matches the whole string are found, unlike Unity's
            // Transform.Find, which also takes a path such as "a/b" down through grandchildren.
            foreach (Transform child in m_Children)
            {
                if (child.name == n)
                    return child;
            }
            return null;
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(m_Children).GetEnumerator();
        }
    }
}
