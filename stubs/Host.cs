// Stand-in for the game engine (not the engine itself): the engine's loop, run by the host program
// or a test. HOST members: Step, SetField, Reset. See README.md and ../shared/engine.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const float Epsilon = 1e-4f;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>HOST: advances the world by one frame of the given seconds.</summary>
        public static void Step(float seconds)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour m) scripts.Add(m);
            foreach (MonoBehaviour m in scripts)
                if (!m.started && Live(m)) { m.started = true; Call(m, "Start", null); }
            // Physics runs exactly once per stepped frame here, before Update; Unity simulates at
            // its fixed timestep, which can mean several or no physics steps in a frame.
            Physics2D.Simulate();
            foreach (MonoBehaviour m in scripts)
                if (m.started && Live(m)) Call(m, "Update", null);
            foreach (MonoBehaviour m in scripts)
            {
                if (m.destroyed || !m.gameObject.activeInHierarchy) continue;
                foreach (MonoBehaviour.Timer t in m.invokes.ToArray())
                {
                    if (t.frame == Time.frameCount || !m.invokes.Contains(t)) continue;
                    t.left -= Time.deltaTime;
                    if (t.left > Epsilon) continue;
                    m.invokes.Remove(t);
                    // Unity's Invoke calls the method only on the script that scheduled it; this
                    // stub sends it by name to every script on the object, as SendMessage would.
                    Send(m.gameObject, t.method, null, false);
                }
                foreach (Coroutine c in m.routines.ToArray())
                {
                    if (c.frame == Time.frameCount || !m.routines.Contains(c)) continue;
                    c.wait -= Time.deltaTime;
                    if (c.wait <= Epsilon) Guard(() => Resume(m, c));
                }
            }
            SceneManager.Advance();
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            Input.EndFrame();
        }

        static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Resume(MonoBehaviour m, Coroutine c)
        {
            c.frame = Time.frameCount;
            if (!c.routine.MoveNext()) { m.routines.Remove(c); return; }
            // Anything yielded other than WaitForSeconds resumes on the next frame here; Unity
            // waits for a yielded Coroutine or nested IEnumerator to finish first.
            c.wait = c.routine.Current is WaitForSeconds w ? w.seconds : 0;
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>The named method, private ones too, looked up once a type.</summary>
        static MethodInfo Find(Type type, string method)
        {
            if (methods.TryGetValue((type, method), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Members))
                    if (m.Name == method && m.GetParameters().Length <= 1) { found = m; break; }
            return methods[(type, method)] = found;
        }

        static void Call(object target, string method, object[] args) => Call(target, Find(target.GetType(), method), args);

        static void Call(object target, MethodInfo m, object[] args)
        {
            if (m != null) Guard(() => m.Invoke(target, m.GetParameters().Length == 0 ? null : args));
        }

        /// <summary>Calls the named method, private ones too, on every script of the object.</summary>
        internal static void Send(GameObject target, string method, object[] args, bool requireReceiver)
        {
            bool received = false;
            foreach (Component c in target.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = Find(c.GetType(), method);
                if (m == null) continue;
                received = true;
                Call(c, m, args);
            }
            if (!received && requireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        internal static GameObject GameObjectOf(Object o) => o as GameObject ?? ((Component)o).gameObject;

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject g = (GameObject)o;
            Transform t = g.transform;
            foreach (Transform child in t.children.ToArray()) DestroyNow(child.gameObject);
            t.parentTransform?.children.Remove(t);
            foreach (Component part in g.components) part.destroyed = true;
            g.destroyed = true;
            objects.Remove(g);
        }

        /// <summary>Copies the hierarchy and every component's fields; references into it point at the copy.</summary>
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(GameObjectOf(original), map);
            copy.name += "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
                if (pair.Key is not Component || pair.Key is Transform) continue;
                for (Type t = pair.Key.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(Members))
                        if (!f.IsInitOnly) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            }
            if (parent != null) copy.transform.parent = parent;
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            foreach (Component c in source.components)
            {
                if (c is Transform t)
                {
                    if (t is RectTransform r) copy.AddComponent<RectTransform>().sizeDelta = r.sizeDelta;
                    Transform n = copy.transform;
                    t.CopyPose(n);
                    map[t] = n;
                    foreach (Transform child in t.children)
                    {
                        GameObject childCopy = CloneTree(child.gameObject, map);
                        childCopy.transform.parentTransform = n;
                        n.children.Add(childCopy.transform);
                    }
                    continue;
                }
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(made);
                map[c] = made;
            }
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object && map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        /// <summary>HOST: sets a field, private ones too, as the engine's serializer does when it loads a scene.</summary>
        public static void SetField(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, Members);
                if (f != null) { f.SetValue(target, value); return; }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>HOST: an empty world at time 0, as before the first scene.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) DestroyNow(g);
            destroyQueue.Clear();
            Time.timeScale = 1;
            Time.time = Time.deltaTime = 0;
            Input.Reset();
            Physics2D.Reset();
            SceneManager.Reset();
            Application.isQuitting = false;
            Debug.logs.Clear();
            Debug.errors.Clear();
        }
    }
}
