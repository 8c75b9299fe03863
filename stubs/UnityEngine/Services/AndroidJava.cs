// Stand-in for the Unity engine: the Java side of the phone; calls answer their type's empty value, except the billing call and the sound setting.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>What the billing call `pay` sends back: "0" is unpaid. Only a test sets it.</summary>
        public static string PayAnswer = "0";

        internal AndroidJavaObject() { }

        static T Empty<T>()
        {
            if (typeof(T) == typeof(string)) return (T)(object)"";
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject();
            return default(T);
        }

        /// <summary>pay(objectName, methodName, ...) answers that object's method with PayAnswer, as the phone does; exitGame quits.</summary>
        public void Call(string methodName, params object[] args)
        {
            // The phone's exit confirmation ends the app.
            if (methodName == "exitGame") { Application.Quit(); return; }
            if (methodName != "pay" || args.Length < 2) return;
            GameObject target = GameObject.Find(args[0] as string);
            if (target != null) target.SendMessage(args[1] as string, PayAnswer, SendMessageOptions.DontRequireReceiver);
        }
        // A phone whose sound is on (quataNexIsMusic) keeps the saved mute setting as it is.
        public T Call<T>(string methodName, params object[] args) { return methodName == "quataNexIsMusic" ? (T)(object)true : Empty<T>(); }
        public void CallStatic(string methodName, params object[] args) { }
        public T GetStatic<T>(string fieldName) { return Empty<T>(); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
