// Stand-in for Unity's AndroidJavaObject (the engine can't be had here): there is no Android here, so it throws.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { throw NoAndroid(); }

        public void Call(string methodName, params object[] args) { throw NoAndroid(); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { throw NoAndroid(); }
        public FieldType GetStatic<FieldType>(string fieldName) { throw NoAndroid(); }

        internal static Exception NoAndroid() { return new Exception("JNI: Android Java is only available on Android"); }
    }
}
