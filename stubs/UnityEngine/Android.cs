// Engine stand-in: AndroidJavaClass/AndroidJavaObject; only java.util.Locale's country answers (from the process culture).
using System;
using System.Globalization;
namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal string className;
        internal AndroidJavaObject(string className, bool _) { this.className = className; }
        internal void Check() { if (className != "java.util.Locale") throw new Exception("AndroidJavaObject: no Java VM on this platform (" + className + ")"); }
        /// <summary>
        /// Only getCountry for a string answers here, taken from the process culture with US as the
        /// fallback; Unity calls any named method on the Java object.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "getCountry" && typeof(T) == typeof(string)) return (T)(object)Country();
            throw new Exception("AndroidJavaObject: " + className + "." + methodName + " is not available on this platform");
        }
        static string Country()
        {
            var c = CultureInfo.CurrentCulture;
            if (c.Equals(CultureInfo.InvariantCulture)) return "US";
            try { return new RegionInfo(CultureInfo.CreateSpecificCulture(c.Name).Name).TwoLetterISORegionName; }
            catch (ArgumentException) { return "US"; }
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { Check(); }
        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (methodName == "getDefault" && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className, true);
            throw new Exception("AndroidJavaClass: " + className + "." + methodName + " is not available on this platform");
        }
    }
}
