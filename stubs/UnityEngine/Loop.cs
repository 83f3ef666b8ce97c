// A plain stand-in for the Unity engine: the frame loop. Stand-in only; a host (the example or a
// test) calls Frame to run one frame and Clear to start afresh.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Loop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>(), fresh = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>(), all = new List<MonoBehaviour>();
        internal static readonly List<Object> destroys = new List<Object>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
        internal static AsyncOperation load;
        internal static double now;
        internal static int frame;

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            now += deltaTime;
            var built = fresh.ToArray();
            fresh.Clear();
            foreach (var g in built)
                if (g.activeInHierarchy) Wake(g, false);
            for (var b = starts.FirstOrDefault(Running); b != null; b = starts.FirstOrDefault(Running))
            {
                starts.Remove(b);
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in all.ToArray())
                if (b.started && Running(b)) Call(b, "FixedUpdate");
            foreach (var b in all.ToArray())
                if (b.started && Running(b)) Call(b, "Update");
            foreach (var due in invokes.Where(i => i.due <= now + 1e-4).OrderBy(i => i.due).ToArray())
            {
                invokes.Remove(due);
                if (!due.target.destroyed) Call(due.target, due.method, null);
            }
            foreach (var r in routines.ToArray())
                if (r.owner.destroyed || r.frame < frame && !r.routine.MoveNext()) routines.Remove(r);
            foreach (var g in objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                var body = g.GetComponent<Rigidbody>();
                // A Rigidbody only moves by velocity times deltaTime, after Update, with no
                // gravity, drag or collisions, unlike Unity's physics.
                if (body != null) g.transform.position += body.velocity * deltaTime;
                var agent = g.GetComponent<NavMeshAgent>();
                if (agent != null && agent.enabled && agent.hasDestination && !agent.isStopped)
                    g.transform.position = Vector3.MoveTowards(g.transform.position, agent.destination, agent.speed * deltaTime);
            }
            foreach (var o in destroys.ToArray()) Kill(o);
            destroys.Clear();
            all.RemoveAll(b => b.destroyed);
            starts.RemoveAll(b => b.destroyed);
            if (load != null)
            {
                var op = load;
                load = null;
                foreach (var g in objects.ToArray())
                    if (g.transform.parent == null && !kept.Contains(g)) Kill(g);
                SceneManager.Loaded(op.buildIndex);
                op.isDone = true;
            }
            Input.EndFrame();
        }

        /// <summary>Empties the world, kept objects, prefabs, pending calls, input, time and sceneLoaded; the world's objects count as destroyed.</summary>
        public static void Clear()
        {
            foreach (var g in objects.ToArray()) Kill(g);
            objects.Clear();
            fresh.Clear();
            kept.Clear();
            starts.Clear();
            all.Clear();
            destroys.Clear();
            invokes.Clear();
            routines.Clear();
            load = null;
            now = 0;
            Time.deltaTime = 0;
            Input.Reset();
            Resources.Clear();
            SceneManager.Reset();
        }

        static bool Running(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Wake(GameObject g, bool again)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!g.activeInHierarchy) return;
                bool first = !b.awoken;
                if (first)
                {
                    b.awoken = true;
                    starts.Add(b);
                    all.Add(b);
                    Call(b, "Awake");
                }
                if ((first || again) && Running(b)) Call(b, "OnEnable");
            }
            if (again)
                foreach (var child in g.transform.children.ToArray())
                    if (child.gameObject.active) Wake(child.gameObject, true);
        }

        internal static void Call(MonoBehaviour b, string name, object value = null)
        {
            for (var t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m == null) continue;
                var args = m.GetParameters().Length == 1 ? new[] { value } : null;
                m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
                return;
            }
        }

        internal static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is Component c && !(o is Transform))
            {
                c.gameObject.components.Remove(c);
            }
            else if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToArray()) Kill(child.gameObject);
                g.transform.parent?.children.Remove(g.transform);
                foreach (var part in g.components) part.destroyed = true;
                objects.Remove(g);
                kept.Remove(g);
            }
        }

        internal static void MakePrefab(GameObject g)
        {
            g.prefab = true;
            Remove(g);
        }

        static void Remove(GameObject g)
        {
            objects.Remove(g);
            fresh.Remove(g);
            foreach (var child in g.transform.children) Remove(child.gameObject);
        }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.ToArray())
            {
                if (!(pair.Key is Component from) || from is Transform) continue;
                for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, Remap(f.GetValue(from), map));
            }
            if (copy.activeInHierarchy) Wake(copy, true);
            return copy;
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<object, object> map)
        {
            var c = new GameObject(g.name) { tag = g.tag, layer = g.layer, active = g.active };
            map[g] = c;
            map[g.transform] = c.transform;
            c.transform.parent = parent;
            c.transform.localPosition = g.transform.localPosition;
            c.transform.localRotation = g.transform.localRotation;
            foreach (var part in g.components.Where(p => !(p is Transform)))
            {
                var n = (Component)System.Activator.CreateInstance(part.GetType(), true);
                n.gameObject = c;
                if (part is Behaviour b) ((Behaviour)n).enabled = b.enabled;
                c.components.Add(n);
                map[part] = n;
            }
            foreach (var child in g.transform.children) Copy(child.gameObject, c.transform, map);
            return c;
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (map.TryGetValue(v, out var m)) return m;
            if (v is System.Array a)
            {
                var n = System.Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var n = (IList)System.Activator.CreateInstance(v.GetType());
                foreach (var e in list) n.Add(Remap(e, map));
                return n;
            }
            if (v is IDictionary dictionary)
            {
                var n = (IDictionary)System.Activator.CreateInstance(v.GetType());
                foreach (DictionaryEntry e in dictionary) n.Add(e.Key, Remap(e.Value, map));
                return n;
            }
            return v;
        }
    }
}
