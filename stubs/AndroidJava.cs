// Stand-in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaRunnable): a Java class name
// resolves to the stand-in class of the same full name in stubs/, whose members are called by reflection.
using System;
using System.Reflection;

namespace UnityEngine {
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable {
        Type mClass;
        object mObject;

        public AndroidJavaObject(string className, params object[] args) {
            mClass = Resolve(className);
            mObject = Activator.CreateInstance(mClass, Unwrap(args));
        }

        internal AndroidJavaObject(Type javaClass, object javaObject) {
            mClass = javaClass;
            mObject = javaObject;
        }

        internal static Type Resolve(string className) {
            return typeof(AndroidJavaObject).Assembly.GetType(className, true);
        }

        /// <summary>
        /// Matches by name and argument count only. Unity uses the JNI signature.
        /// </summary>
        public void Call(string methodName, params object[] args) { Invoke(mObject, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(mObject, methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Invoke(null, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(null, methodName, args)); }
        public T GetStatic<T>(string fieldName) { return Wrap<T>(mClass.GetField(fieldName).GetValue(null)); }
        /// <summary>
        /// Frees nothing here. Unity's Dispose releases the Java reference.
        /// </summary>
        public void Dispose() { }

        object Invoke(object target, string methodName, object[] args) {
            foreach (MethodInfo method in mClass.GetMethods()) {
                if (method.Name == methodName && method.IsStatic == (target == null) && method.GetParameters().Length == args.Length)
                    return method.Invoke(target, Unwrap(args));
            }
            throw new MissingMethodException(mClass.FullName, methodName);
        }

        static object[] Unwrap(object[] args) {
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; i++) {
                AndroidJavaObject javaObject = args[i] as AndroidJavaObject;
                values[i] = javaObject != null ? javaObject.mObject : args[i];
            }
            return values;
        }

        static T Wrap<T>(object value) {
            if (value != null && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value.GetType(), value);
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) : base(Resolve(className), null) { }
    }
}
