// Stand-in for the Unity engine (not Unity itself): a plain scene list of GameObjects and their
// components, with the members that src/ uses. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // A GameObject leaves the scene; a component leaves its GameObject.
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null) GameObject.scene.Remove(go);
            Component component = obj as Component;
            if (component != null) component.gameObject.components.Remove(component);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in GameObject.scene)
                foreach (Component component in go.components)
                    if (go.active && component is T) return (T)(Object)component;
            return null;
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the coroutine to its end at once.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }
    }

    public sealed class GameObject : Object
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (active) Wake(component);
            return component;
        }

        public void SetActive(bool value)
        {
            active = value;
            if (active)
                foreach (Component component in components.ToArray()) Wake(component);
        }

        public static GameObject Find(string name)
        {
            return scene.Find(go => go.active && go.name == name);
        }

        // Calls the method by name, public or not, on each component, with the value or with no
        // argument where the method takes none: this is how the phone's Java side answers.
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null) method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
        }

        static void Wake(Component component)
        {
            if (component.awoken) return;
            component.awoken = true;
            MethodInfo awake = component.GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (awake != null) awake.Invoke(component, null);
        }
    }
}
