// Stand-in for the Unity engine: only the members that the game's scripts and the example call.
// Objects, their names, Instantiate and Destroy, and a destroyed object that compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        readonly int m_Id = ++s_NextId;
        string m_Name = "";
        internal bool m_Destroyed;

        public string name
        {
            get
            {
                Component c = this as Component;
                return (object)c != null ? c.gameObject.name : m_Name;
            }
            set
            {
                Component c = this as Component;
                if ((object)c != null)
                    c.gameObject.name = value;
                else
                    m_Name = value;
            }
        }

        public int GetInstanceID()
        {
            return m_Id;
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return m_Id;
        }

        static bool IsNull(Object o)
        {
            return (object)o == null || o.m_Destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return (object)a == (object)b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        /// <summary>
        /// Copies a GameObject's whole hierarchy, or the hierarchy of a component's GameObject.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject src = original as GameObject;
            // Any original that is neither a GameObject nor a Component fails this cast and
            // throws, unlike Unity, which can also clone objects such as a ScriptableObject.
            if ((object)src == null)
                src = ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = src.name + "(Clone)";
            copy.SetActive(src.activeSelf);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.m_Active = (object)parent != null && src.activeSelf;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.Reparent(parent);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform)
                    continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n, false);
                map[c] = n;
            }
            foreach (Transform child in src.transform)
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// Copies what Unity serialises: every field of an engine component; public and
        /// [SerializeField] fields of a script. References into the copied hierarchy follow it.
        /// </summary>
        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField)))
                        continue;
                    if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            Object mapped;
            if ((object)o != null)
                return map.TryGetValue(o, out mapped) ? mapped : o;
            UnityEvent e = value as UnityEvent;
            if (e != null)
            {
                UnityEvent n = (UnityEvent)Activator.CreateInstance(e.GetType());
                foreach (UnityAction call in e.m_Calls)
                    n.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), Remap(call.Target, map), call.Method));
                return n;
            }
            Array a = value as Array;
            if (a != null)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    n.Add(Remap(item, map));
                return n;
            }
            return value;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
                EngineLoop.s_PendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj))
                obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            m_Destroyed = true;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // The instance is only constructed, unlike Unity, where
            // ScriptableObject.CreateInstance also calls the object's Awake and OnEnable.
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
