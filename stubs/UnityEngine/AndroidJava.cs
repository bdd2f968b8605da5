// Stand-in for Unity's bridge to the phone's Java side (not Unity itself, and no JVM): every call
// is recorded in AndroidJavaObject.calls and printed; a run answers through AndroidJavaObject.javaSide.
// See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<(string className, string method, object[] args)> calls = new List<(string, string, object[])>();

        // Plays the Java side: given class, method and arguments, gives the value that a
        // CallStatic<T> or GetStatic<T> returns. Unset, they return default(T).
        public static Func<string, string, object[], object> javaSide;

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Record<T>(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Record<T>(fieldName, new object[0]);
        }

        T Record<T>(string methodName, object[] args)
        {
            object value = Record(methodName, args);
            return value == null ? default(T) : (T)value;
        }

        object Record(string methodName, object[] args)
        {
            args = args ?? new object[] { null };
            calls.Add((className, methodName, args));
            Console.WriteLine("Java " + className + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args, Show)) + ")");
            return javaSide == null ? null : javaSide(className, methodName, args);
        }

        static string Show(object arg)
        {
            if (arg == null) return "null";
            if (arg is string) return "\"" + arg + "\"";
            IEnumerable items = arg as IEnumerable;
            if (items == null) return arg.ToString();
            List<string> shown = new List<string>();
            foreach (object item in items) shown.Add(Show(item));
            return "[" + string.Join(", ", shown) + "]";
        }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }

        // Java calls the proxy's own method by name.
        public virtual object Invoke(string methodName, object[] args)
        {
            return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, args);
        }
    }
}
