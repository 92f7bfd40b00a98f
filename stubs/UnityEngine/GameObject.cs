// Stand-in for Unity's engine (not rebuilt here): GameObject. A new one is a live object of the
// running scene; AsPrefab() keeps it (and what is put under it) out of the scene, for Instantiate.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        private bool m_isPrefab;

        public string name;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { m_gameObject = this };
            m_components.Add(transform);
            Engine.s_objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsLive => !m_destroyed && !transform.root.gameObject.m_isPrefab;

        /// <summary>Stand-in only: takes this object out of the scene, as a prefab asset.</summary>
        public GameObject AsPrefab()
        {
            m_isPrefab = true;
            return this;
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            m_activeSelf = value;
            // Only Awake is sent, and only to scripts that have not yet awoken. Unity also sends
            // OnEnable when an object becomes active and OnDisable when it becomes inactive.
            if (!wasActive && activeInHierarchy)
                Engine.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!required.m_Type0.IsAbstract && GetComponent(required.m_Type0) == null)
                    AddComponent(required.m_Type0);
            Component component = (Component)Activator.CreateInstance(type, true);
            // As Unity's serializer does, unset public strings, arrays and serializable classes get empty values.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type fieldType = field.FieldType;
                if (field.GetValue(component) != null || typeof(Object).IsAssignableFrom(fieldType))
                    continue;
                if (fieldType == typeof(string))
                    field.SetValue(component, "");
                else if (fieldType.IsArray)
                    field.SetValue(component, Array.CreateInstance(fieldType.GetElementType(), 0));
                else if (fieldType.IsDefined(typeof(SerializableAttribute), false) && fieldType.GetConstructor(Type.EmptyTypes) != null)
                    field.SetValue(component, Activator.CreateInstance(fieldType));
            }
            component.m_gameObject = this;
            m_components.Add(component);
            Engine.Awake(component);
            return component;
        }

        public Component GetComponent(Type type) => m_components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => m_components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>Components of this object and its descendants, active objects only, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy)
                return new T[0];
            return GetComponents<T>().Concat(transform.m_children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        internal GameObject CloneTree(Transform parent)
        {
            GameObject clone = new GameObject(name) { m_activeSelf = m_activeSelf };
            clone.transform.SetParent(parent, false);
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.localScale = transform.localScale;
            foreach (Component component in m_components.Where(c => !(c is Transform)))
                clone.m_components.Add(component.CloneFor(clone));
            foreach (Transform child in transform.m_children)
                child.gameObject.CloneTree(clone.transform);
            return clone;
        }
    }
}
