// The host part of the engine stand-in: what the Unity player does around the scripts. It keeps
// the scene's objects, runs the life cycle (Awake, OnEnable, Start, Update, coroutines, Invoke,
// OnDisable, OnDestroy), builds scenes with the builders registered by name, runs frames of a
// fixed 1/30 s, delivers focus, quit, taps and drags, and prints the screen as text.
// Used by example/ (the start) and tests/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame here lasts exactly this much unscaled time, unlike the Unity player, whose
        /// frame times vary; Time.deltaTime is this value times Time.timeScale.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        /// <summary>Exceptions thrown by the game's code, which Unity logs and goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        internal static string pendingScene;
        static readonly List<GameObject> all = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Action> later = new List<Action>();
        static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
        static bool building;
        static double time;

        // ---- the project's side: scenes, frames, input ----

        public static void Scene(string name, Action builder) { builders[name] = builder; }

        /// <summary>Marks an object built with a scene as a prefab: outside the scene, no life cycle.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            return go;
        }

        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (GameObject go in all.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.kept) DestroyNow(go);
            int first = all.Count;
            building = true;
            try { builders[name](); }
            finally { building = false; }
            foreach (GameObject go in all.Skip(first).ToArray())
                if (go.transform.parent == null && !go.isPrefab && go.activeSelf) Activate(go);
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            Time.time = (float)time;
            Time.realtimeSinceStartup += FrameTime;
            foreach (Action action in later.ToArray())
            {
                later.Remove(action);
                Guard(action);
            }
            foreach (Behaviour b in Behaviours())
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (Behaviour b in Behaviours()) if (b.started && Runs(b)) Send(b, "Update");
            foreach (var call in invokes.ToArray())
                if (call.Item1.destroyed) invokes.Remove(call);
                else if (time + 1e-4 >= call.Item3)
                {
                    invokes.Remove(call);
                    Guard(() => Call(call.Item1, call.Item2));
                }
            foreach (Coroutine co in coroutines.ToArray()) Resume(co);
            coroutines.RemoveAll(c => c.done);
            Guard(() => DG.Tweening.DOTween.ManualUpdate(Time.deltaTime, FrameTime));
            foreach (Behaviour b in Behaviours()) if (b.started && Runs(b)) Send(b, "LateUpdate");
            ProcessDestroys();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }

        public static void Focus(bool hasFocus)
        {
            foreach (Behaviour b in Behaviours()) Send(b, "OnApplicationFocus", hasFocus);
            ProcessDestroys();
        }

        /// <summary>Focus lost, that much time passes without frames, focus back.</summary>
        public static void Away(float seconds)
        {
            Focus(false);
            Time.realtimeSinceStartup += seconds;
            Focus(true);
        }

        public static void Quit()
        {
            foreach (Behaviour b in Behaviours()) Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>A Button's onClick when active and interactable, else the object's mouse messages. Null when done, else what stopped it.</summary>
        public static string Tap(string name)
        {
            string problem;
            GameObject go = Find(name, out problem);
            if (go == null) return problem;
            Button button = go.GetComponent<Button>();
            if (button != null)
            {
                if (!button.interactable) return name + " is not interactable";
                // The onClick listeners run directly, unlike a real click in Unity, which goes
                // through the EventSystem, so nothing checks whether other UI covers the button,
                // and no pointer events or state transitions happen.
                button.onClick.Invoke();
            }
            else
            {
                // OnMouseDown, OnMouseUp and OnMouseUpAsButton all arrive in one call with no
                // Collider or raycast check, unlike Unity, which sends them only to an object
                // whose Collider is hit under the pointer, and on the frames where the press
                // starts and ends.
                Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
                SendAll(go, "OnMouseDown");
                SendAll(go, "OnMouseUp");
                SendAll(go, "OnMouseUpAsButton");
            }
            ProcessDestroys();
            Frame();
            return null;
        }

        /// <summary>Press on an object, drag it to the target's position over a few frames, release.</summary>
        public static string Drag(string name, string target)
        {
            string problem;
            GameObject go = Find(name, out problem);
            if (go == null) return problem;
            GameObject to = Find(target, out problem);
            if (to == null) return problem;
            Vector3 from = go.transform.position, end = to.transform.position;
            Input.mousePosition = Camera.main.WorldToScreenPoint(from);
            SendAll(go, "OnMouseDown");
            Frame();
            for (int i = 1; i <= 3; i++)
            {
                Input.mousePosition = Camera.main.WorldToScreenPoint(Vector3.Lerp(from, end, i / 3f));
                SendAll(go, "OnMouseDrag");
                Frame();
            }
            SendAll(go, "OnMouseUp");
            ProcessDestroys();
            Frame();
            return null;
        }

        /// <summary>An object by name; "Spot1/Cat" is the spot's Cat(Clone) below it, "ShopItem#3" the third active ShopItem.</summary>
        public static GameObject Find(string path, out string problem)
        {
            problem = null;
            GameObject go = null;
            IEnumerable<GameObject> roots = all.Where(g => InScene(g) && g.transform.parent == null).ToArray();
            foreach (string part in path.Split('/'))
            {
                string[] nameAndIndex = part.Split('#');
                List<GameObject> found = Tree(roots).Where(g => g.name == nameAndIndex[0] || g.name == nameAndIndex[0] + "(Clone)").ToList();
                int index;
                if (nameAndIndex.Length > 1 && int.TryParse(nameAndIndex[1], out index))
                    found = found.Where(g => g.activeInHierarchy).Skip(index - 1).Take(1).ToList();
                go = found.FirstOrDefault(g => g.activeInHierarchy) ?? found.FirstOrDefault();
                if (go == null)
                {
                    problem = "there is no " + path;
                    return null;
                }
                roots = go.transform.children.Select(t => t.gameObject).ToArray();
            }
            if (go.activeInHierarchy) return go;
            problem = path + " is not active";
            return null;
        }

        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject go in all.Where(g => InScene(g) && g.transform.parent == null && g.activeSelf).ToArray()) Print(go, 0, sb);
            sb.AppendLine("Sound: " + SoundManager.Describe());
            return sb.ToString();
        }

        /// <summary>Destroys every object and forgets all engine and plug-in state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in all.ToArray()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            all.Clear();
            coroutines.Clear();
            invokes.Clear();
            toDestroy.Clear();
            later.Clear();
            errors.Clear();
            pendingScene = null;
            time = 0;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            PlayerPrefs.Forget();
            DG.Tweening.DOTween.KillAll();
            MMEventManager.Clear();
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
            Advertisements.Advertisement.Reset();
            SoundManager.Reset();
        }

        // ---- the engine's side ----

        internal static void Register(GameObject go) { all.Add(go); }

        /// <summary>Runs at the start of the next frame, for plug-ins whose work ends later (an ad being watched).</summary>
        internal static void Later(Action action) { later.Add(action); }

        static bool InScene(GameObject go) { return !go.destroyed && !go.transform.root.gameObject.isPrefab; }

        internal static bool IsLive(GameObject go) { return !building && InScene(go); }

        static bool Runs(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        internal static List<T> FindAll<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in all.ToArray())
                if (InScene(go) && go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is T t && !c.destroyed) found.Add(t);
            return found;
        }

        static List<Behaviour> Behaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in all.ToArray())
                if (InScene(go) && go.activeInHierarchy) list.AddRange(go.components.OfType<Behaviour>());
            return list;
        }

        static IEnumerable<GameObject> Tree(IEnumerable<GameObject> roots)
        {
            foreach (GameObject go in roots)
            {
                yield return go;
                foreach (GameObject child in Tree(go.transform.children.Select(t => t.gameObject).ToArray())) yield return child;
            }
        }

        internal static void Added(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || !IsLive(c.gameObject) || !c.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Send(b, "Awake");
            if (Runs(b)) Send(b, "OnEnable");
        }

        internal static void ActivityChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now || !IsLive(go)) return;
            if (now) Activate(go);
            else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (b.destroyed) continue;
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                if (Runs(b)) Send(b, "OnEnable");
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
            {
                if (b.awoken && b.enabled && !b.destroyed) Send(b, "OnDisable");
                if (b is MonoBehaviour mb) StopCoroutines(mb, null);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        /// <summary>
        /// GameObjects and Components wait for ProcessDestroys at the end of a frame or input call,
        /// but any other object is marked destroyed at once, unlike Unity, which delays every
        /// Destroy until after the current update loop.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj is GameObject || obj is Component) { if (!toDestroy.Contains(obj)) toDestroy.Add(obj); }
            else if (!(obj is null)) obj.destroyed = true;
        }

        static void ProcessDestroys()
        {
            while (toDestroy.Count > 0)
            {
                Object[] list = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in list)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject go) DestroyNow(go);
                    else DestroyComponent((Component)o);
                }
            }
        }

        static void DestroyNow(GameObject go)
        {
            bool live = IsLive(go);
            if (live && go.activeInHierarchy) Deactivate(go);
            DestroyTree(go, live);
            go.transform.LinkParent(null);
        }

        static void DestroyTree(GameObject go, bool live)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject, live);
            foreach (Component c in go.components.ToArray())
            {
                if (live && c is Behaviour b && b.awoken) Send(b, "OnDestroy");
                c.destroyed = true;
            }
            coroutines.RemoveAll(co => co.owner.gameObject == go);
            go.destroyed = true;
            all.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && b.awoken && IsLive(c.gameObject))
            {
                if (Runs(b)) Send(b, "OnDisable");
                Send(b, "OnDestroy");
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            coroutines.RemoveAll(co => co.owner == c);
        }

        // ---- messages ----

        static MethodInfo Method(Type type, string name, int count)
        {
            var key = Tuple.Create(type, name, count);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count && !m.IsGenericMethodDefinition);
            methods[key] = found;
            return found;
        }

        /// <summary>A message, found by name, private ones too; an IEnumerator result runs as a coroutine.</summary>
        internal static void Send(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name, args.Length);
            if (m == null) return;
            Guard(() =>
            {
                object result = m.Invoke(c, args);
                // Any message returning an IEnumerator becomes a coroutine here, Update included,
                // which Unity refuses to run as one.
                if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine, null);
            });
        }

        static void SendAll(GameObject go, string name)
        {
            foreach (Component c in go.components.ToArray()) Send(c, name);
        }

        internal static object Call(object target, string name)
        {
            // A method that does not exist or takes parameters fails here with a
            // NullReferenceException from the null lookup, unlike Unity, which logs an error
            // naming the method.
            try { return Method(target.GetType(), name, 0).Invoke(target, null); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException t ? t.InnerException : e;
                errors.Add(inner);
                Debug.LogException(inner);
            }
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, methodName = name };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Resume(Coroutine co)
        {
            if (co.done) return;
            if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
            if (Time.frameCount < co.resumeFrame || time + 1e-4 < co.waitUntil) return;
            if (co.waitFor != null && !co.waitFor.done) return;
            Step(co);
        }

        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    errors.Add(e);
                    Debug.LogException(e);
                    co.done = true;
                    return;
                }
                if (!more) { co.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitUntil = top.Current is WaitForSeconds w ? time + w.seconds : 0;
                co.waitFor = top.Current as Coroutine;
                co.resumeFrame = Time.frameCount + 1;
                return;
            }
            co.done = true;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == owner && (name == null || co.methodName == name)) co.done = true;
        }

        internal static void Invoke(MonoBehaviour owner, string name, float delay)
        {
            invokes.Add(Tuple.Create(owner, name, time + delay));
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position)
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            // Any other object is copied shallowly with MemberwiseClone, sharing its arrays, lists
            // and other references and keeping its name without (Clone), unlike Unity's
            // Instantiate, which builds the copy from the object's serialized data.
            if (source == null)
                return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from) CopyFields(from, pair.Value, map);
            copy.transform.position = position ?? source.transform.position;
            if (IsLive(copy) && copy.activeSelf) Activate(copy);
            return original is Component ? (Object)map[original] : copy;
        }

        static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.transform is RectTransform) { name = source.name, m_Active = source.m_Active };
            Register(go);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
            if (parent != null) go.transform.LinkParent(parent.transform);
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go, map);
            return go;
        }

        /// <summary>Copies the serialized fields (public or [SerializeField]) as Unity's Instantiate does.</summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is Delegate) return null;
            object mapped;
            if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
            if (value is Events.UnityEvent e) return e.CopyFor(x => x != null && map.TryGetValue(x, out mapped) ? mapped : x);
            Type type = value.GetType();
            if (type.IsValueType || value is string) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(type);
                CopyFields(value, copy, map);
                return copy;
            }
            // An instance of any other class that is not [Serializable] ends up shared by
            // reference with the copy, unlike Unity, whose serializer skips such a field, so there
            // the copy keeps the value its own field initializer gives.
            return value;
        }

        // ---- the screen as text ----

        static void Print(GameObject go, int depth, StringBuilder sb)
        {
            List<string> parts = new List<string>();
            foreach (Component c in go.components)
            {
                if (c is Text text && text.enabled && text.text != "") parts.Add("\"" + text.text + "\"");
                if (c is TMPro.TextMeshPro tmp && tmp.enabled && tmp.text != "") parts.Add("\"" + tmp.text + "\"");
                if (c is Image image && image.enabled && image.sprite != null)
                    parts.Add("[" + image.sprite.name + (image.fillAmount < 1 ? " " + Math.Round(image.fillAmount * 100) + "%" : "")
                        + (image.color.r + image.color.g + image.color.b == 0 ? " black" : "") + "]");
                if (c is SpriteRenderer sprite && sprite.enabled && sprite.sprite != null) parts.Add("[" + sprite.sprite.name + "]");
                if (c is Button button) parts.Add(button.interactable ? "(button)" : "(button, disabled)");
            }
            // Rows that share a name are told apart as NAME#N, the N-th active one, as Find reads it.
            string label = go.name;
            List<Transform> twins = go.transform.parent == null ? new List<Transform>()
                : go.transform.parent.children.Where(t => t.name == go.name && t.gameObject.activeSelf).ToList();
            if (twins.Count > 1) label += "#" + (twins.IndexOf(go.transform) + 1);
            bool shown = parts.Count > 0 || twins.Count > 1;
            if (shown) sb.AppendLine(new string(' ', depth * 2) + label + (parts.Count > 0 ? ": " + string.Join(" ", parts) : ""));
            foreach (Transform child in go.transform.children)
                if (child.gameObject.activeSelf) Print(child.gameObject, shown ? depth + 1 : depth, sb);
        }
    }
}
