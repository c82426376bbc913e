// Stand-in for the Unity engine: the scene's root objects and the frame loop that calls the
// scripts. RunFrame is not Unity's: it is the entry point through which the example runs a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static HashSet<long> s_Contacts = new HashSet<long>();
        static int s_Frame;
        static float s_FixedTimer;

        /// <summary>
        /// Not Unity's: runs one frame of the given length. Starts, fixed steps (FixedUpdate, then
        /// physics), mouse events, Update, coroutines and Invokes, LateUpdate, then pending destroys.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            s_Frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour mb in Active<MonoBehaviour>())
            {
                if (!mb.m_Started && Alive(mb))
                {
                    mb.m_Started = true;
                    Send(mb, "Start", null);
                }
            }
            s_FixedTimer += deltaTime;
            while (s_FixedTimer >= Time.fixedDeltaTime - 0.00001f)
            {
                s_FixedTimer -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Call("FixedUpdate");
                PhysicsStep(Time.fixedDeltaTime);
                RunCoroutines(true);
                Time.deltaTime = deltaTime;
            }
            if (Input.ButtonWentDown)
                MouseDown();
            Call("Update");
            RunCoroutines(false);
            Call("LateUpdate");
            foreach (Object o in s_PendingDestroy.ToArray())
                Object.DestroyImmediate(o);
            s_PendingDestroy.Clear();
            Input.EndFrame();
        }

        static bool Alive(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.gameObject.activeInHierarchy;
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour mb in Active<MonoBehaviour>())
            {
                if (mb.m_Started && Alive(mb))
                    Send(mb, message, null);
            }
        }

        internal static void Walk(GameObject go, bool activeOnly, Action<GameObject> visit)
        {
            if (activeOnly && !go.activeInHierarchy)
                return;
            visit(go);
            foreach (Transform child in go.transform)
                Walk(child.gameObject, activeOnly, visit);
        }

        /// <summary>
        /// The components of type T on active objects, in hierarchy order.
        /// </summary>
        internal static List<T> Active<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject root in s_Roots.ToArray())
            {
                foreach (T c in root.GetComponentsInChildren<T>(false))
                    found.Add(c);
            }
            return found;
        }

        /// <summary>
        /// After an object's active state or parent changed: Awake (the first time) and OnEnable, or
        /// OnDisable, object by object in hierarchy order.
        /// </summary>
        internal static void ActivationChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now)
                return;
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            Collect(go, list);
            foreach (MonoBehaviour mb in list)
            {
                if (now)
                {
                    if (Alive(mb))
                        Enable(mb);
                }
                else
                {
                    StopCoroutines(mb);
                    Send(mb, "OnDisable", null);
                }
            }
        }

        static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            list.AddRange(go.GetComponents<MonoBehaviour>());
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.m_Active)
                    Collect(child.gameObject, list);
            }
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake", null);
            }
            if (Alive(mb))
                Send(mb, "OnEnable", null);
        }

        /// <summary>
        /// Calls a script's method by name, private ones too; an IEnumerator result runs as a
        /// coroutine. An exception is logged, as Unity does.
        /// </summary>
        internal static void Send(MonoBehaviour mb, string message, object arg)
        {
            string key = mb.GetType().FullName + ":" + message;
            MethodInfo m;
            if (!s_Methods.TryGetValue(key, out m))
            {
                for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (c.Name == message && c.GetParameters().Length <= 1)
                            m = c;
                    }
                }
                s_Methods[key] = m;
            }
            if (m == null)
                return;
            try
            {
                IEnumerator routine = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg }) as IEnumerator;
                if (routine != null)
                    mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void StopCoroutines(Component c)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Owner == (object)c)
                {
                    co.m_Done = true;
                    s_Coroutines.Remove(co);
                }
            }
        }

        internal static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                co.m_Done = true;
                s_Coroutines.Remove(co);
                if (co.m_Waiter != null && !co.m_Waiter.m_Done)
                    Step(co.m_Waiter);
                return;
            }
            co.m_Wait = co.m_Routine.Current;
            co.m_Frame = s_Frame;
            WaitForSeconds seconds = co.m_Wait as WaitForSeconds;
            if (seconds != null)
                co.m_Until = Time.time + seconds.m_Seconds;
            Coroutine inner = co.m_Wait as Coroutine;
            if (inner != null && inner.m_Done)
                co.m_Wait = null;
            else if (inner != null)
                inner.m_Waiter = co;
        }

        static void RunCoroutines(bool fixedStep)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done || co.m_Wait is Coroutine || (co.m_Wait is WaitForFixedUpdate) != fixedStep)
                    continue;
                if (fixedStep || (s_Frame > co.m_Frame && Time.time >= co.m_Until - 0.00001f))
                    Step(co);
            }
        }

        /// <summary>
        /// Moves the bodies, then reports each pair of enabled sphere colliders that starts to
        /// overlap while one of them has a non-kinematic body.
        /// </summary>
        static void PhysicsStep(float dt)
        {
            foreach (Rigidbody body in Active<Rigidbody>())
                body.Step(dt);
            // Only sphere colliders take part here, and only OnCollisionEnter is sent, once per
            // new overlap. Unity tests every collider shape, also sends OnCollisionStay and
            // OnCollisionExit, and sends trigger messages such as OnTriggerEnter, which this stub
            // never sends.
            List<SphereCollider> colliders = Active<SphereCollider>().FindAll(delegate (SphereCollider c) { return c.enabled; });
            HashSet<long> contacts = new HashSet<long>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    if (!a.Moving && !b.Moving)
                        continue;
                    if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius)
                        continue;
                    long key = ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID();
                    contacts.Add(key);
                    if (s_Contacts.Contains(key))
                        continue;
                    SendAll(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                    SendAll(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
                }
            }
            s_Contacts = contacts;
        }

        static void SendAll(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                if (Alive(mb))
                    Send(mb, message, arg);
            }
        }

        /// <summary>
        /// OnMouseDown reaches the nearest object whose collider the pointer's ray meets.
        /// </summary>
        static void MouseDown()
        {
            Camera cam = Camera.main;
            if (cam == null)
                return;
            Vector3 origin = cam.transform.position;
            Vector3 dir = (cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1f)) - origin).normalized;
            SphereCollider best = null;
            float bestDist = float.MaxValue;
            // Only sphere colliders can receive OnMouseDown in this stub, each tested as a sphere
            // against the pointer's ray; Unity tests the ray against every collider shape.
            foreach (SphereCollider c in Active<SphereCollider>())
            {
                Vector3 to = c.transform.position - origin;
                float along = Vector3.Dot(to, dir);
                float miss = (to - dir * along).magnitude;
                if (c.enabled && along > 0 && miss <= c.radius && along < bestDist)
                {
                    best = c;
                    bestDist = along;
                }
            }
            if (best != null)
                SendAll(best.gameObject, "OnMouseDown", null);
        }
    }
}
