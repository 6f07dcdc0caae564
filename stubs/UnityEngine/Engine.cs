// Stand-in for the Unity engine, not the engine: the frame loop that a host plays, scene loading,
// prefabs, messages, coroutines and plain overlap physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// (host) Plays the engine's frames. Messages are found by name, public or private.
    /// </summary>
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int frame;
        }

        const double Epsilon = 1e-6;
        static readonly List<GameObject> sceneObjects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object obj, double at)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static bool buildingPrefab;
        static double fixedTime;
        static int frameCount;

        /// <summary>
        /// (host) The objects of the loaded scene, in the order they were created.
        /// </summary>
        public static IReadOnlyList<GameObject> objects => sceneObjects;

        /// <summary>
        /// (host) Plays one frame, 0.02 s of real time.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            SceneManagement.SceneManager.LoadPending();
            foreach (var c in Live().Where(c => !c.started))
            {
                c.started = true;
                Send(c, "Start");
            }

            Time.deltaTime = 0.02f * Time.timeScale;
            Time.now += Time.deltaTime;
            fixedTime += Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime - Epsilon)
            {
                fixedTime -= Time.fixedDeltaTime;
                foreach (var c in Live().Where(c => c.started))
                {
                    Send(c, "FixedUpdate");
                }
                foreach (var body in Live().OfType<Rigidbody>())
                {
                    body.transform.position += body.velocity * Time.fixedDeltaTime;
                }
                Collide();
            }

            foreach (var c in Live().Where(c => c.started))
            {
                Send(c, "Update");
            }

            foreach (var r in routines.ToList())
            {
                // In this stub only a destroyed owner ends a coroutine; Unity also stops a
                // MonoBehaviour's coroutines when its GameObject is deactivated, but here they
                // keep running.
                if (r.owner.destroyed)
                {
                    routines.Remove(r);
                }
                else if (r.resumeAt >= 0 ? Time.now >= r.resumeAt - Epsilon : frameCount > r.frame)
                {
                    Step(r);
                }
            }

            foreach (var d in doomed.ToList().Where(d => Time.now >= d.at - Epsilon))
            {
                doomed.Remove(d);
                Kill(d.obj);
            }
        }

        /// <summary>
        /// The components of the active objects, each checked when it is reached.
        /// </summary>
        static IEnumerable<Component> Live()
        {
            foreach (var o in sceneObjects.ToList())
            {
                foreach (var c in o.components.ToList())
                {
                    if (!c.destroyed && o.activeInHierarchy)
                    {
                        yield return c;
                    }
                }
            }
        }

        /// <summary>
        /// Only entering contacts are reported: pairs still overlapping are skipped through
        /// touching, and no OnTriggerStay, OnTriggerExit, OnCollisionStay or OnCollisionExit is
        /// ever sent, unlike Unity.
        /// </summary>
        static void Collide()
        {
            var colliders = Live().OfType<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) || !a.bounds.Overlaps(b.bounds))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendAll(a.gameObject, "OnTriggerEnter", b);
                        SendAll(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        SendAll(a.gameObject, "OnCollisionEnter", new Collision(b));
                        SendAll(b.gameObject, "OnCollisionEnter", new Collision(a));
                    }
                }
            }
            touching = now;
        }

        static void SendAll(GameObject target, string message, object argument)
        {
            foreach (var c in target.components.ToList())
            {
                Send(c, message, argument);
            }
        }

        static void Send(Component c, string message, object argument = null)
        {
            var key = (c.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[key] = method;
            }
            if (method != null)
            {
                object[] arguments = method.GetParameters().Length == 0 ? null : new[] { argument };
                // DoNotWrapExceptions lets an exception thrown by a script message escape Frame,
                // so the rest of that frame is skipped; Unity logs such an exception and goes on
                // calling the other scripts.
                method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }

        internal static bool Created(GameObject o)
        {
            if (!buildingPrefab)
            {
                sceneObjects.Add(o);
            }
            return !buildingPrefab;
        }

        /// <summary>
        /// Awake, once, on the components of an active object of a built scene.
        /// </summary>
        internal static void Wake(GameObject o)
        {
            if (building || !o.inScene || o.destroyed || !o.activeInHierarchy)
            {
                return;
            }
            foreach (var c in o.components.ToList().Where(c => !c.awoken))
            {
                c.awoken = true;
                Send(c, "Awake");
            }
        }

        internal static void WakeUnder(GameObject root)
        {
            foreach (var o in sceneObjects.ToList())
            {
                for (Transform t = o.transform; t != null; t = t.parent)
                {
                    if (t.gameObject == root)
                    {
                        Wake(o);
                        break;
                    }
                }
            }
        }

        internal static void LoadScene(Action builder)
        {
            foreach (var o in sceneObjects.ToList())
            {
                Kill(o);
            }
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            building = true;
            try
            {
                builder();
            }
            finally
            {
                building = false;
            }
            foreach (var o in sceneObjects.ToList())
            {
                Wake(o);
            }
        }

        internal static GameObject BuildPrefab(Func<GameObject> builder)
        {
            buildingPrefab = true;
            try
            {
                return builder();
            }
            finally
            {
                buildingPrefab = false;
            }
        }

        /// <summary>
        /// A copy named "NAME(Clone)" with copies of the components; fields that point at the
        /// original's object or components point at the copy's.
        /// </summary>
        internal static GameObject Instantiate(GameObject original, Vector3? position = null)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.components.Clear();
            var map = new Dictionary<Object, Object> { [original] = copy };
            // Only the object's own components are copied, not its child objects, unlike Unity's
            // Instantiate, which clones the whole hierarchy.
            foreach (var c in original.components)
            {
                var k = (Component)c.Copy();
                k.awoken = k.started = false;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (var k in copy.components)
            {
                for (Type type = k.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(k) is Object value && map.TryGetValue(value, out Object mapped))
                        {
                            field.SetValue(k, mapped);
                        }
                    }
                }
            }
            copy.SetActive(original.activeSelf);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
            }
            Wake(copy);
            return copy;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null))
            {
                doomed.Add((obj, Time.now + t));
            }
        }

        static void Kill(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            obj.destroyed = true;
            if (obj is GameObject o)
            {
                o.components.ForEach(c => c.destroyed = true);
                sceneObjects.Remove(o);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.resumeAt = r.body.Current is WaitForSeconds wait ? Time.now + wait.seconds : -1;
            r.frame = frameCount;
        }
    }

    /// <summary>
    /// Counted in scaled time.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// (host) A prefab stays outside the scene: it gets no messages and Find does not see it.
        /// </summary>
        public static void Register(string name, Func<GameObject> builder)
        {
            builders[name] = builder;
            prefabs.Remove(name);
        }

        public static Object Load(string path)
        {
            if (!prefabs.ContainsKey(path) && builders.ContainsKey(path))
            {
                prefabs[path] = Engine.BuildPrefab(builders[path]);
            }
            return prefabs.GetValueOrDefault(path);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pending;

        /// <summary>
        /// (host) The name of the loaded scene.
        /// </summary>
        public static string loadedScene { get; private set; }

        /// <summary>
        /// (host) The builder creates the scene's objects.
        /// </summary>
        public static void Register(string name, Action builder)
        {
            builders[name] = builder;
        }

        /// <summary>
        /// The scene is loaded at the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        internal static void LoadPending()
        {
            if (pending != null)
            {
                loadedScene = pending;
                pending = null;
                // A name with no registered builder throws KeyNotFoundException here; Unity logs
                // an error and loads nothing.
                Engine.LoadScene(builders[loadedScene]);
            }
        }
    }
}
