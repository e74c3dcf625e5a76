// Stands in for the Unity engine (GameObject): the engine itself is not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            activeSelf = true;
            transform = (Transform)Attach(new Transform());
            EngineLoop.objects.Add(this);
            foreach (var type in components)
                AddComponent(type);
        }

        public Transform transform { get; private set; }
        public int layer { get; set; }
        public bool activeSelf { get; internal set; }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            bool was = activeInHierarchy;
            activeSelf = value;
            EngineLoop.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            var component = Attach((Component)Activator.CreateInstance(componentType, true));
            EngineLoop.FillDefaults(component, 0);
            if (activeInHierarchy)
                EngineLoop.Wake(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>(false).FirstOrDefault();
        }

        // As on a prefab asset, activeSelf counts below the object asked, not the hierarchy above it.
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeSelf)
                return new T[0];
            return components.OfType<T>()
                .Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive)))
                .ToArray();
        }

        public T GetComponentInParent<T>()
        {
            var found = GetComponent<T>();
            // Searches inactive objects too; Unity's GetComponentInParent skips inactive
            // GameObjects unless asked to include them.
            return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToArray())
                EngineLoop.Call(component, methodName, value);
        }

        public void BroadcastMessage(string methodName)
        {
            foreach (var component in components.ToArray())
                EngineLoop.Call(component, methodName);
            foreach (var child in transform.children.ToArray())
                child.gameObject.BroadcastMessage(methodName);
        }
    }
}
