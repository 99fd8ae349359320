// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform. Lifecycle messages (Awake, OnEnable, OnDisable) go by name as Unity sends them; Destroy
// takes effect at the end of the frame (see Host). Transforms turn about z only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int counter;
        internal int id = ++counter;
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        public static void Destroy(Object obj) { if (obj != null) Host.destroyQueue.Add(obj); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, position, rotation, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, null, null, parent);

        static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            // Any Object other than a GameObject or a Component fails this cast with an
            // InvalidCastException, unlike Unity, which also instantiates assets such as
            // ScriptableObjects.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CloneTree(map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform)) c.Remap(map);
            if (copy.activeInHierarchy) copy.Activate();
            return (T)map[original];
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Host.Active<T>().FirstOrDefault();

        internal Object ShallowCopy() { var o = (Object)MemberwiseClone(); o.id = ++counter; return o; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => id;
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            if (!value)
            {
                bool was = activeInHierarchy;
                if (was) foreach (Behaviour b in Tree().SelectMany(g => g.components).OfType<Behaviour>()) b.Disable();
                activeSelf = false;
            }
            else
            {
                activeSelf = true;
                if (activeInHierarchy) Activate();
            }
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        /// <summary>Runs Awake and OnEnable for the components of this active subtree that have not had them.</summary>
        internal void Activate()
        {
            if (Host.building) return;
            var list = Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
            foreach (Component c in list) if (!c.awoken) { c.awoken = true; if (c is MonoBehaviour) Host.Send(c, "Awake"); }
            foreach (Behaviour b in list.OfType<Behaviour>()) if (b.enabledSelf) b.Enable();
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy) Activate();
            return c;
        }

        /// <summary>
        /// Matches the whole name only, unlike Unity, which treats a name with slashes as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPos = transform.localPos;
            copy.transform.localAngle = transform.localAngle;
            copy.transform.scale = transform.scale;
            foreach (Component c in components.Where(c => !c.destroyed))
            {
                Component cc = c.CloneFor(copy);
                map[c] = cc;
                copy.components.Add(cc);
            }
            foreach (Transform child in transform.children.ToList())
                child.gameObject.CloneTree(map).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        // Lifecycle: Awake ran; OnEnable ran and OnDisable not since (behaviours); Start ran (MonoBehaviours).
        internal bool awoken, onEnableCalled, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentT)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public T GetComponentInChildren<T>() =>
            gameObject.Tree().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

        internal virtual Component CloneFor(GameObject owner)
        {
            // MemberwiseClone copies every field, unserialized ones too, and the copy shares lists
            // and arrays with the original, unlike Unity, which copies only serialized fields and
            // gives the clone its own collections.
            var c = (Component)ShallowCopy();
            c.gameObject = owner;
            c.awoken = c.onEnableCalled = c.started = false;
            return c;
        }

        /// <summary>Points the copied fields that referred into the cloned hierarchy at the clones.</summary>
        internal void Remap(Dictionary<Object, Object> map)
        {
            // Only fields holding an Object directly are redirected; Objects inside lists or
            // arrays still point into the original hierarchy, unlike Unity, which remaps those
            // too.
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    if (f.GetValue(this) is Object o && map.TryGetValue(o, out Object to)) f.SetValue(this, to);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true;

        public bool enabled
        {
            get => enabledSelf;
            set
            {
                if (value == enabledSelf) return;
                enabledSelf = value;
                if (!awoken || !gameObject.activeInHierarchy) return;
                if (value) Enable(); else Disable();
            }
        }

        internal void Enable()
        {
            if (onEnableCalled) return;
            onEnableCalled = true;
            if (this is MonoBehaviour) Host.Send(this, "OnEnable");
        }

        internal void Disable()
        {
            if (!onEnableCalled) return;
            onEnableCalled = false;
            if (this is MonoBehaviour) Host.Send(this, "OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public object StartCoroutine(IEnumerator routine)
        {
            var co = new Host.Coroutine { owner = this };
            co.stack.Push(routine);
            Host.coroutines.Add(co);
            co.Advance();
            return co;
        }
    }

    public class Transform : Component
    {
        internal Vector3 localPos;
        internal float localAngle;
        internal Vector3 scale = new Vector3(1, 1, 1);
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => new Quaternion(localAngle); set => localAngle = value.angle; }
        public Vector3 localScale { get => scale; set => scale = value; }

        internal float Angle => localAngle + (parentT?.Angle ?? 0);
        internal Vector3 LossyScale
        {
            get
            {
                if (parentT == null) return scale;
                Vector3 p = parentT.LossyScale;
                return new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z);
            }
        }

        internal static Vector3 Turn(Vector3 v, float degrees)
        {
            double a = degrees * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }

        public Vector3 position
        {
            get
            {
                if (parentT == null) return localPos;
                Vector3 ls = parentT.LossyScale;
                return parentT.position + Turn(new Vector3(localPos.x * ls.x, localPos.y * ls.y, localPos.z * ls.z), parentT.Angle);
            }
            set
            {
                if (parentT == null) { localPos = value; return; }
                Vector3 ls = parentT.LossyScale;
                Vector3 d = Turn(value - parentT.position, -parentT.Angle);
                localPos = new Vector3(ls.x == 0 ? 0 : d.x / ls.x, ls.y == 0 ? 0 : d.y / ls.y, ls.z == 0 ? 0 : d.z / ls.z);
            }
        }

        public Quaternion rotation { get => new Quaternion(Angle); set => localAngle = value.angle - (parentT?.Angle ?? 0); }
        public Vector3 up => Turn(new Vector3(0, 1, 0), Angle);
        public Vector3 right => Turn(new Vector3(1, 0, 0), Angle);

        public Transform parent { get => parentT; set => SetParent(value, true); }

        internal void SetParent(Transform p, bool keepWorld)
        {
            Vector3 pos = position;
            float angle = Angle;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            // Local scale is left unchanged, so world scale can change under a scaled parent,
            // unlike Unity, which also adjusts localScale to keep world scale.
            if (keepWorld) { position = pos; localAngle = angle - (p?.Angle ?? 0); }
        }

        /// <summary>
        /// x and y are ignored, unlike Unity, which turns about all three axes.
        /// </summary>
        public void Rotate(float x, float y, float z) { localAngle += z; }
        /// <summary>
        /// Only the sign of axis.z counts, so an axis with z of 0 gives no turn, unlike Unity,
        /// which turns about any given axis.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) { localAngle += Math.Sign(axis.z) * angle; }
        public void Translate(Vector3 translation) { position += Turn(translation, Angle); }
    }
}
