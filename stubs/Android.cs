// Stand-in for Unity's Android bridge (device stand-in): there is no Java here. Each object keeps
// the calls made on it, builder calls hand the object back, a static string field reads as its
// class and field name, and startActivity prints the intent that was built.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "startActivity") Debug.Log(className + ".startActivity: " + args[0]);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return this is T self ? self : default;
        }

        public T GetStatic<T>(string fieldName) =>
            (T)(typeof(T) == typeof(string) ? className + "." + fieldName : (object)new AndroidJavaObject(fieldName));

        public override string ToString() => className + " " + string.Join(" ", calls);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
