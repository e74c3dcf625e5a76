// Stands in for the Unity engine (UnityEngine.Object): the engine itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // The engine's null rule: a destroyed object equals null and is false.
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        /// <summary>
        /// Compares references only, so a destroyed object's Equals(null) is false here; Unity's
        /// Equals follows the same null rule as ==.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Clone(original, parent, root =>
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            });
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, root => { });
        }

        public static void Destroy(Object obj) { Destroy(obj, 0); }

        public static void Destroy(Object obj, float t)
        {
            if (obj) EngineLoop.destroys.Add(Tuple.Create(obj, Time.now + t));
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return EngineLoop.ActiveComponents().OfType<T>().FirstOrDefault();
        }

        // The copy is built inactive, its fields copied with references into the copied hierarchy
        // pointed at their copies, then placed and switched on, which runs Awake and OnEnable.
        static T Clone<T>(T original, Transform parent, Action<GameObject> place) where T : Object
        {
            // A null original throws NullReferenceException here; Unity throws ArgumentException.
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    foreach (var field in EngineLoop.SerializedFields(pair.Key.GetType()))
                        field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), map, 0));
                    EngineLoop.FillDefaults(pair.Value, 0);
                }
            bool active = root.activeSelf;
            root.activeSelf = false;
            root.transform.SetParent(parent, false);
            place(root);
            root.SetActive(active);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { layer = source.layer };
            copy.activeSelf = false;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.components.Where(c => !(c is Transform)))
                map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            copy.activeSelf = source.activeSelf;
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            var obj = value as Object;
            if (!ReferenceEquals(obj, null))
                return map.ContainsKey(obj) ? map[obj] : obj;
            var array = value as Array;
            if (array != null)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                return copy;
            }
            if (value == null || depth > 7 || !EngineLoop.IsSerializableClass(value.GetType()))
                return value;
            var instance = Activator.CreateInstance(value.GetType());
            var list = value as IList;
            if (list != null)
                foreach (var item in list)
                    ((IList)instance).Add(CopyValue(item, map, depth + 1));
            foreach (var field in EngineLoop.SerializedFields(value.GetType()))
                field.SetValue(instance, CopyValue(field.GetValue(value), map, depth + 1));
            return instance;
        }
    }
}
