// Stand-in for UnityEngine.AndroidJavaObject: a Java object on Android; this host has no Java VM, so every call throws.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        Exception NoJava(string member) { return new InvalidOperationException("No Java VM on this platform: " + className + "." + member); }

        public void Call(string methodName, params object[] args) { throw NoJava(methodName); }

        public T Call<T>(string methodName, params object[] args) { throw NoJava(methodName); }

        public void CallStatic(string methodName, params object[] args) { throw NoJava(methodName); }

        public T CallStatic<T>(string methodName, params object[] args) { throw NoJava(methodName); }

        public T GetStatic<T>(string fieldName) { throw NoJava(fieldName); }

        /// <summary>
        /// Releases nothing in this stub, unlike Unity, which frees the held Java object reference.
        /// </summary>
        public void Dispose() { }
    }
}
