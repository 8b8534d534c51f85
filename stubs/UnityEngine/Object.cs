// Stand-in for the Unity engine's objects (not the engine): GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with the members that the game's scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// This stub defines no == operator, unlike Unity, so comparing a destroyed object with null
    /// gives false here. Only the bool conversion below treats a destroyed object as null.
    /// </summary>
    public class Object
    {
        string object_name;
        internal bool destroyed;

        public virtual string name
        {
            get { return object_name; }
            set { object_name = value; }
        }

        /// <summary>
        /// False for null and for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        /// <summary>
        /// A deep copy of a GameObject with its children and components, awake at once.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // This cast throws for any original that is not a GameObject. Unity also accepts a
            // component, clones its GameObject and returns the matching component.
            GameObject copy = ((GameObject)original).Copy();
            copy.name = original.name + "(Clone)";
            Engine.roots.Add(copy);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return copy;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            Engine.Destroy(obj, t);
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active_self = true;
        public string tag = "Untagged";

        public Transform transform { get; private set; }

        public GameObject(string name, params System.Type[] types)
        {
            this.name = name;
            transform = System.Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.roots.Add(this);
            foreach (System.Type type in types)
            {
                if (type != typeof(RectTransform))
                {
                    Attach((Component)System.Activator.CreateInstance(type));
                }
            }
        }

        public bool activeSelf
        {
            get { return active_self; }
        }

        public bool activeInHierarchy
        {
            get { return active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here. Unity also runs OnEnable and OnDisable on the object's
            // behaviours.
            active_self = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour && !Engine.loading)
            {
                Engine.Wake(this);
            }
            return component;
        }

        /// <summary>
        /// The first active object of the loaded scene with this name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            // Only whole names match here. Unity's Find also accepts a slash-separated path
            // through the hierarchy.
            return Engine.ActiveObjects().Find(obj => obj.name == name);
        }

        internal GameObject Copy()
        {
            GameObject copy = (GameObject)MemberwiseClone();
            copy.components = new List<Component>();
            foreach (Component component in components)
            {
                Component clone = component.Clone(copy);
                copy.components.Add(clone);
                if (clone is Transform clone_transform)
                {
                    copy.transform = clone_transform;
                }
            }
            foreach (Transform child in transform.children)
            {
                Transform child_copy = child.gameObject.Copy().transform;
                child_copy.parent_transform = copy.transform;
                copy.transform.children.Add(child_copy);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone(GameObject owner)
        {
            // MemberwiseClone keeps each field's references, so a copied component still points at
            // the original's objects. Unity remaps references within the copied hierarchy to the
            // copies.
            Component clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            return clone;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here. In Unity it is a property, and setting it runs OnEnable or
        /// OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine at once up to its first yield; it ends with this behaviour's GameObject.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        internal override Component Clone(GameObject owner)
        {
            MonoBehaviour clone = (MonoBehaviour)base.Clone(owner);
            clone.awoken = false;
            clone.started = false;
            return clone;
        }
    }

    public class Transform : Component
    {
        internal Transform parent_transform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Setting it keeps the world position, rotation and scale.
        /// </summary>
        public Transform parent
        {
            get { return parent_transform; }
            set
            {
                Vector3 world_position = position;
                Quaternion world_rotation = rotation;
                Vector3 world_scale = lossyScale;
                if (parent_transform != null)
                {
                    parent_transform.children.Remove(this);
                }
                else
                {
                    Engine.roots.Remove(gameObject);
                }
                parent_transform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                else
                {
                    Engine.roots.Add(gameObject);
                }
                position = world_position;
                rotation = world_rotation;
                Vector3 parent_scale = value != null ? value.lossyScale : Vector3.one;
                localScale = new Vector3(world_scale.x / parent_scale.x, world_scale.y / parent_scale.y, world_scale.z / parent_scale.z);
            }
        }

        public Vector3 position
        {
            get { return parent_transform != null ? parent_transform.TransformPoint(localPosition) : localPosition; }
            set { localPosition = parent_transform != null ? parent_transform.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parent_transform != null ? parent_transform.rotation * localRotation : localRotation; }
            set { localRotation = parent_transform != null ? Quaternion.Inverse(parent_transform.rotation) * value : value; }
        }

        public Vector3 lossyScale
        {
            get { return parent_transform != null ? Vector3.Scale(parent_transform.lossyScale, localScale) : localScale; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// A direct child with this name, or null.
        /// </summary>
        public Transform FindChild(string name)
        {
            return children.Find(child => child.name == name);
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 in_parent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent_transform != null ? parent_transform.TransformPoint(in_parent) : in_parent;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 in_parent = parent_transform != null ? parent_transform.InverseTransformPoint(point) : point;
            return Unscale(Quaternion.Inverse(localRotation) * (in_parent - localPosition));
        }

        public Vector3 InverseTransformVector(Vector3 vector)
        {
            Vector3 in_parent = parent_transform != null ? parent_transform.InverseTransformVector(vector) : vector;
            return Unscale(Quaternion.Inverse(localRotation) * in_parent);
        }

        Vector3 Unscale(Vector3 v)
        {
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        internal override Component Clone(GameObject owner)
        {
            Transform clone = (Transform)base.Clone(owner);
            clone.parent_transform = null;
            clone.children = new List<Transform>();
            return clone;
        }
    }

    /// <summary>
    /// The Transform of a UI object.
    /// </summary>
    public class RectTransform : Transform
    {
    }
}
