// UnityEngine 的替身: Unity 不在此重建。只有脚本调用的成员, 守着它们依赖的生命周期规则;
// 宿主用 GameObject.RunFrame() 跑一帧。位置只随父节点平移, 不随它旋转。
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original)
        {
            GameObject clone = original.Clone();
            clone.Refresh();
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Removal happens at once, so OnDisable and OnDestroy run inside this call; Unity
            // defers destruction to the end of the frame.
            if (obj is GameObject) ((GameObject)obj).Remove(); else ((Component)obj).Remove();
        }
    }

    public class HideInInspector : Attribute { }

    public class GameObject : Object
    {
        // 场景里的对象, 含子对象
        public static readonly List<GameObject> Scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Scene.Add(this);
        }

        internal bool Active => activeSelf && Scene.Contains(this) && (transform.parent == null || transform.parent.gameObject.Active);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            // 如 Unity 的序列化, 公有 List 字段为空表
            foreach (FieldInfo f in type.GetFields().Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                f.SetValue(c, Activator.CreateInstance(f.FieldType));
            c.gameObject = this;
            components.Add(c);
            (c as Behaviour)?.Refresh();
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => Scene.FirstOrDefault(g => g.tag == tag && g.Active);

        // 按激活状态调用 Awake、OnEnable、OnDisable
        internal void Refresh()
        {
            foreach (Behaviour b in components.OfType<Behaviour>().ToArray()) b.Refresh();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Refresh();
        }

        internal GameObject Clone()
        {
            GameObject clone = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            clone.transform.localPosition = transform.localPosition;
            clone.transform.eulerAngles = transform.eulerAngles;
            foreach (Component c in components.Skip(1)) clone.components.Add(c.CloneTo(clone));
            foreach (Transform child in transform.children) child.gameObject.Clone().transform.SetParent(clone.transform, false);
            return clone;
        }

        internal void Remove()
        {
            if (!Scene.Remove(this)) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Remove();
            foreach (Component c in components.ToArray()) c.Remove();
            transform.SetParent(null);
        }

        // 宿主驱动的一帧
        public static void RunFrame()
        {
            // Each frame lasts exactly 0.02 s and runs FixedUpdate once. In Unity, deltaTime
            // varies and FixedUpdate may run zero or several times per frame.
            Time.deltaTime = Time.fixedDeltaTime;
            Behaviour[] all = Scene.SelectMany(g => g.components).OfType<Behaviour>().ToArray();
            foreach (Behaviour b in all.Where(b => b.on && !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            Action<string> each = method => { foreach (Behaviour b in all) if (b.on && b.started) b.Call(method); };
            each("FixedUpdate");
            // Bodies move only by their velocity, with no gravity or collisions, unlike Unity's
            // default Rigidbody, which falls under gravity.
            foreach (Rigidbody r in Scene.Where(g => g.Active).SelectMany(g => g.components).OfType<Rigidbody>().ToArray())
                r.transform.localPosition += r.velocity * Time.fixedDeltaTime;
            each("Update");
            // OnGUI runs once per frame here; Unity calls it once per GUI event, often several
            // times a frame.
            each("OnGUI");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        internal Component CloneTo(GameObject go)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = go;
            if (c is Behaviour b) b.awake = b.on = b.started = false;
            return c;
        }

        internal virtual void Remove() => gameObject.components.Remove(this);
    }

    public class Behaviour : Component
    {
        internal bool awake, on, started;
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; Refresh(); }
        }

        internal void Refresh()
        {
            if (!awake && gameObject.Active)
            {
                awake = true;
                Call("Awake");
            }
            bool now = _enabled && gameObject.Active;
            if (now == on) return;
            on = now;
            Call(now ? "OnEnable" : "OnDisable");
        }

        internal override void Remove()
        {
            if (!gameObject.components.Remove(this)) return;
            if (on)
            {
                on = false;
                Call("OnDisable");
            }
            if (awake) Call("OnDestroy");
        }

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout = true;
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 forward
        {
            get
            {
                double pitch = eulerAngles.x * Math.PI / 180, yaw = eulerAngles.y * Math.PI / 180;
                return new Vector3((float)(Math.Sin(yaw) * Math.Cos(pitch)), (float)-Math.Sin(pitch), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
            }
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public Transform GetChild(int index) => children[index];

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            eulerAngles = new Vector3((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }

        // 绕主轴旋转
        public void Rotate(Vector3 axis, float angle) => eulerAngles += axis * angle;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3();
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => Distance(a, b) < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override string ToString() => string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Time
    {
        public static float deltaTime, fixedDeltaTime = 0.02f, maximumDeltaTime = 0.3333333f, timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum ForceMode { Force, Acceleration }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // 质量为 1, 故 Force 与 Acceleration 相同
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force * Time.fixedDeltaTime;
    }

    public class Animator : Behaviour { }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // 没有投影: 一像素一单位, 屏幕原点在镜头处
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
    }

    public enum EventType { MouseDown }

    public class Event
    {
        public static Event current = new Event();
        public EventType type;
        public int clickCount;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        // 遮罩里各层上的对象都是地面: 在它高度上的水平面
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (GameObject g in GameObject.Scene.Where(g => g.Active && (layerMask & 1 << g.layer) != 0 && ray.direction.y != 0))
            {
                float t = (g.transform.position.y - ray.origin.y) / ray.direction.y;
                if (t < 0 || t > nearest) continue;
                nearest = t;
                hitInfo.point = ray.origin + ray.direction * t;
            }
            return nearest < maxDistance;
        }
    }

    public struct LayerMask
    {
        // 项目设置里的层名
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground" };
        int value;

        /// <summary>
        /// Layers are summed rather than ORed: GetMask("Ground", "Ground") gives 256 + 256 = 512,
        /// which is layer 9. An unknown name shifts by -1 and sets the sign bit. Unity ORs the
        /// layers and skips unknown names.
        /// </summary>
        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << Array.IndexOf(names, n));
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Writes the clip name to the console instead of playing sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("♪ " + clip.name);
    }
}
