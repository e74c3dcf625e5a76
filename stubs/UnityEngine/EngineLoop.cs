// Stands in for the Unity engine's player loop, the host's part that no script calls: the engine
// itself is not rebuilt. It calls the scripts' messages by reflection, as the engine does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Tuple<Object, double>> destroys = new List<Tuple<Object, double>>();
        internal static int frame;
        static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

        /// <summary>
        /// Runs one frame: pending Start, FixedUpdate, Update, coroutines, LateUpdate, due destroys.
        /// </summary>
        public static void Step(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            var all = objects.SelectMany(o => o.components).ToList();
            foreach (var component in all)
                if (component.Running && !component.started)
                {
                    component.started = true;
                    Call(component, "Start");
                }
            // FixedUpdate runs exactly once per Step, just before Update, whatever deltaTime the
            // step was given. Unity instead runs it on its own fixed timestep, so a frame can have
            // zero, one or several FixedUpdate calls depending on how much time has passed.
            foreach (var message in new[] { "FixedUpdate", "Update" })
                foreach (var component in all)
                    if (component.Running && component.started)
                        Call(component, message);
            foreach (var behaviour in all.OfType<MonoBehaviour>())
                if (!behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                    behaviour.RunCoroutines();
            foreach (var component in all)
                if (component.Running && component.started)
                    Call(component, "LateUpdate");
            foreach (var due in destroys.Where(d => d.Item2 <= Time.now + 1e-6).ToList())
            {
                destroys.Remove(due);
                DestroyNow(due.Item1);
            }
            Input.EndFrame();
        }

        /// <summary>
        /// Destroys every object and resets time and input, for the next scene or test.
        /// </summary>
        public static void Clear()
        {
            DestroyAll();
            destroys.Clear();
            frame = 0;
            Time.now = 0;
            Time.deltaTime = 0;
            Input.Reset();
        }

        // The components of the objects that are active in the hierarchy: what the scene holds now.
        internal static IEnumerable<Component> ActiveComponents()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components);
        }

        internal static void DestroyAll()
        {
            foreach (var root in objects.Where(o => o.transform.parent == null).ToList())
                DestroyNow(root);
        }

        internal static void DestroyNow(Object target)
        {
            if (!target)
                return;
            var gameObject = target as GameObject;
            if (gameObject != null)
                foreach (var child in gameObject.transform.children.ToList())
                    DestroyNow(child.gameObject);
            var components = gameObject != null ? gameObject.components.ToList() : new List<Component>();
            if (target is Component)
                components.Add((Component)target);
            foreach (var component in components)
            {
                if (component.enabledCalled)
                    SetEnabled(component, false);
                if (component.awoken)
                    Call(component, "OnDestroy");
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            target.destroyed = true;
            if (gameObject != null)
            {
                gameObject.transform.SetParent(null, false);
                objects.Remove(gameObject);
            }
        }

        internal static void Wake(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Call(component, "Awake");
            }
            if (component.Running && !component.enabledCalled)
                SetEnabled(component, true);
        }

        internal static void SetEnabled(Component component, bool enabled)
        {
            component.enabledCalled = enabled;
            if (!enabled && component is MonoBehaviour)
                ((MonoBehaviour)component).routines.Clear();
            Call(component, enabled ? "OnEnable" : "OnDisable");
        }

        // Awake and OnEnable when an object becomes active in the hierarchy, OnDisable when it stops.
        internal static void ActiveChanged(GameObject gameObject, bool wasActive)
        {
            bool active = gameObject.activeInHierarchy;
            if (active == wasActive)
                return;
            foreach (var component in gameObject.components.ToList())
            {
                if (gameObject.activeInHierarchy != active)
                    return;
                if (active)
                    Wake(component);
                else if (component.enabledCalled)
                    SetEnabled(component, false);
            }
            foreach (var child in gameObject.transform.children.ToList())
                if (child.gameObject.activeSelf)
                    ActiveChanged(child.gameObject, wasActive);
        }

        /// <summary>
        /// Calls the target's method of that name taking these arguments, private ones too; an
        /// exception is logged, as the engine does.
        /// </summary>
        internal static void Call(object target, string name, params object[] args)
        {
            var key = Tuple.Create(target.GetType(), name, args.Length);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (var type = key.Item1; method == null && type != null; type = type.BaseType)
                    method = type.GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            if (method == null)
                return;
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        // The fields the engine serializes: public or [SerializeField], not [NonSerialized] nor delegates.
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (; type != typeof(Object) && type != typeof(object); type = type.BaseType)
                foreach (var field in type.GetFields(Members))
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsInitOnly
                        && !field.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                        yield return field;
        }

        internal static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null;
        }

        /// <summary>
        /// Fills serialized fields of string, array, list, UnityEvent and [Serializable] class type
        /// that are null with empty values, as the engine does.
        /// </summary>
        internal static void FillDefaults(object target, int depth)
        {
            foreach (var field in SerializedFields(target.GetType()))
            {
                var type = field.FieldType;
                if (field.GetValue(target) != null || depth > 7)
                    continue;
                var value = type == typeof(string) ? "" : type.IsArray ? Array.CreateInstance(type.GetElementType(), 0)
                    : IsSerializableClass(type) ? Activator.CreateInstance(type) : null;
                if (value == null)
                    continue;
                FillDefaults(value, depth + 1);
                field.SetValue(target, value);
            }
        }
    }
}
