// Stand-in for the engine's Java bridge on an Android device: no Java runs here. Every call gives
// another bridge object, except the package's versionName, which is the game's own version (the
// bundle version set in src/Game.csproj).
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public T Call<T>(string method, params object[] args) { return Answer<T>(); }
        public T GetStatic<T>(string field) { return Answer<T>(); }

        public T Get<T>(string field)
        {
            if (field == "versionName" && typeof(T) == typeof(string))
            {
                System.Version v = Assembly.Load("Game").GetName().Version;
                return (T)(object)(v.Major + "." + v.Minor + "." + v.Build);
            }
            return Answer<T>();
        }

        static T Answer<T>()
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject();
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
