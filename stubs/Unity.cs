// A plain stand-in for the Unity engine, which does not run here: just the members src/ calls, plus the
// host's side (Frame.Step runs a frame, Input holds keys and axes, SendMessage sends physics messages).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine{
    public struct Vector3{
        public float x, y, z;

        public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }

        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        // Equal within 1e-5, as in Unity.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public float magnitude => MathF.Sqrt(Dot(this, this));
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta){
            Vector3 way = target - current;
            float distance = way.magnitude;
            return distance <= maxDistanceDelta || distance == 0 ? target : current + way * (maxDistanceDelta / distance);
        }

        // Turns by at most maxRadiansDelta, keeping the length.
        public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta){
            // maxMagnitudeDelta is ignored here, unlike Unity's RotateTowards, which also moves
            // the length toward the target's by up to that amount.
            float length = current.magnitude;
            if(length < 1e-5f || target.magnitude < 1e-5f){
                return current;
            }
            Vector3 from = current * (1 / length), to = target.normalized;
            float cos = Math.Clamp(Dot(from, to), -1f, 1f);
            if(MathF.Acos(cos) <= maxRadiansDelta){
                return to * length;
            }
            Vector3 side = to - from * cos;
            if(side.magnitude < 1e-5f){
                side = Math.Abs(from.y) < 0.9f ? new Vector3(from.z, 0, -from.x) : new Vector3(1, 0, 0);
            }
            return (from * MathF.Cos(maxRadiansDelta) + side.normalized * MathF.Sin(maxRadiansDelta)) * length;
        }

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    // Keeps only the direction it looks along: the scripts use no more.
    public struct Quaternion{
        internal Vector3 forward;

        public static Quaternion identity => new Quaternion { forward = new Vector3(0, 0, 1) };

        public static Quaternion LookRotation(Vector3 forward) =>
            forward.magnitude < 1e-5f ? identity : new Quaternion { forward = forward.normalized };
    }

    public struct Color{
        public float r, g, b, a;

        public Color(float r, float g, float b, float a){ this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red => new Color(1, 0, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public static Color blue => new Color(0, 0, 1, 1);

        public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
        public static Color operator -(Color x, Color y) => x + y * -1;
        public static Color operator *(Color x, float d) => new Color(x.r * d, x.g * d, x.b * d, x.a * d);

        public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
    }

    public class GameObject{
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name){
            this.name = name;
            transform = AddComponent<Transform>();
            Frame.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value){ activeSelf = value; }

        /// <summary>
        /// Calls no Awake or OnEnable, as Unity's AddComponent does; Start waits for the next
        /// Frame.Step.
        /// </summary>
        public T AddComponent<T>() where T : Component, new(){
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>() where T : class =>
            GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        /// <summary>
        /// Searches inactive children too, unlike Unity's GetComponentInChildren, which by default
        /// returns only components on active objects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? Frame.objects.Where(o => o.transform.parent == transform)
                .Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public bool CompareTag(string tag) => this.tag == tag;

        // Calls methodName, public or private, on each script that has it.
        public void SendMessage(string methodName, object value = null){
            // A message no script receives is ignored silently, unlike Unity, which by default
            // logs an error.
            foreach(MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()){
                script.Call(methodName, value);
            }
        }
    }

    public class Component{
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component{
        public bool enabled = true;
    }

    public class Transform : Component{
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
        /// <summary>
        /// Ignores the parent's rotation and scale, which Unity applies.
        /// </summary>
        public Vector3 localPosition => parent == null ? position : position - parent.position;
        public Vector3 forward => rotation.forward;
    }

    public class MonoBehaviour : Behaviour{
        private class Routine { public string name; public IEnumerator body; public float resumeAt; public int frame; }
        private readonly List<Routine> routines = new List<Routine>();
        internal bool started;
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal void Call(string methodName, object value = null){
            MethodInfo method = GetType().GetMethod(methodName, Any);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null,
                method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        // A routine runs at once up to its first yield, then goes on after Update in later frames.
        public void StartCoroutine(IEnumerator routine){ Begin(new Routine { body = routine }); }

        public void StartCoroutine(string methodName){
            Begin(new Routine { name = methodName, body = (IEnumerator)GetType().GetMethod(methodName, Any).Invoke(this, null) });
        }

        public void StopCoroutine(string methodName){ routines.RemoveAll(r => r.name == methodName); }

        private void Begin(Routine routine){ routines.Add(routine); Advance(routine); }

        private void Advance(Routine routine){
            routine.frame = Frame.count;
            if(!routine.body.MoveNext()){
                routines.Remove(routine);
                return;
            }
            routine.resumeAt = routine.body.Current is WaitForSeconds wait ? Frame.time + wait.seconds : 0;
        }

        internal void RunCoroutines(){
            foreach(Routine routine in routines.ToList()){
                if(routines.Contains(routine) && routine.frame < Frame.count && Frame.time >= routine.resumeAt - 1e-4f){
                    Advance(routine);
                }
            }
        }
    }

    public class WaitForSeconds{
        internal readonly float seconds;
        public WaitForSeconds(float seconds){ this.seconds = seconds; }
    }

    public abstract class PropertyAttribute : Attribute{ }

    public class Collider : Behaviour{ }

    public class BoxCollider : Collider{
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Collision{
        public GameObject gameObject;
    }

    public struct RaycastHit{
        public Collider collider;
    }

    public static class Physics{
        // Hits enabled BoxColliders as axis-aligned boxes; as in Unity, not one that holds the origin.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance){
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float nearest = maxDistance;
            foreach(BoxCollider box in Frame.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<BoxCollider>()).Where(b => b.enabled)){
                Vector3 low = box.transform.position + box.center - box.size * 0.5f, high = low + box.size;
                float enter = 0, exit = float.MaxValue;
                for(int axis = 0; axis < 3; axis++){
                    float o = Axis(origin, axis), d = Axis(dir, axis), lo = Axis(low, axis), hi = Axis(high, axis);
                    if(Math.Abs(d) < 1e-8f){
                        if(o < lo || o > hi){ exit = -1; }
                        continue;
                    }
                    enter = Math.Max(enter, Math.Min((lo - o) / d, (hi - o) / d));
                    exit = Math.Min(exit, Math.Max((lo - o) / d, (hi - o) / d));
                }
                if(enter > 0 && enter <= exit && enter <= nearest){
                    nearest = enter;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }

        private static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }

    public static class Time{
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input{
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// Gives the stored value with no smoothing or clamping, unlike Unity's keyboard axes,
        /// which ease toward the held value.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public static class Debug{
        public static void Log(object message){ Console.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color){ Console.WriteLine($"DrawRay {start} {dir} {color}"); }
    }

    public static class Gizmos{
        public static Color color;
        /// <summary>
        /// This and Debug.DrawRay print a line instead of drawing in the Scene view as Unity does;
        /// tests read these lines.
        /// </summary>
        public static void DrawCube(Vector3 center, Vector3 size){ Console.WriteLine($"DrawCube {center} {size} {color}"); }
    }

    // The host's side: the player loop and the loaded scene's objects.
    public static class Frame{
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static float time;
        internal static int count;

        // Start where not yet run, Update, coroutines; a scene asked for is loaded at the end.
        public static void Step(float deltaTime){
            Time.deltaTime = deltaTime;
            time += deltaTime;
            count++;
            List<MonoBehaviour> scripts = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach(MonoBehaviour script in scripts.Where(s => s.enabled && !s.started)){
                script.started = true;
                script.Call("Start");
            }
            foreach(MonoBehaviour script in scripts.Where(s => s.enabled)){
                script.Call("Update");
            }
            foreach(MonoBehaviour script in scripts){
                script.RunCoroutines();
            }
            // Loading only clears the objects and switches the active scene; unlike Unity, nothing
            // of the new scene is built.
            if(SceneManager.next != null){
                objects.Clear();
                SceneManager.active = SceneManager.next.Value;
                SceneManager.next = null;
            }
        }

        // Starts again from an empty scene with no key or axis held.
        public static void Clear(){
            objects.Clear();
            Input.held.Clear();
            Input.axes.Clear();
            SceneManager.active = default;
            SceneManager.next = null;
        }
    }
}

namespace UnityEngine.SceneManagement{
    public struct Scene{
        public string name;
        public int buildIndex;
    }

    public static class SceneManager{
        internal static Scene active;
        internal static Scene? next;

        /// <summary>
        /// Before any load this gives a default Scene with a null name, unlike Unity, where some
        /// scene is always loaded.
        /// </summary>
        public static Scene GetActiveScene() => active;

        /// <summary>
        /// A name load leaves buildIndex -1 and an index load leaves name null, unlike Unity, which
        /// gives a loaded scene both.
        /// </summary>
        public static void LoadScene(string sceneName){
            Console.WriteLine("LoadScene " + sceneName);
            next = new Scene { name = sceneName, buildIndex = -1 };
        }

        public static void LoadScene(int sceneBuildIndex){
            Console.WriteLine("LoadScene " + sceneBuildIndex);
            next = new Scene { buildIndex = sceneBuildIndex };
        }
    }
}

namespace UnityEngine.UI{
    public class Image : Behaviour{
        /// <summary>
        /// Starts as transparent black here, unlike Unity's Image, which starts white.
        /// </summary>
        public Color color;
    }
}

namespace TMPro{
    public class TextMeshProUGUI : UnityEngine.Behaviour{
        public UnityEngine.Color color;
    }
}
