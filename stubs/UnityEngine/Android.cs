// Plain stand-in for Unity's AndroidJavaClass/AndroidJavaObject (engine not present): the Android side is a device
// that is not here, so constructors do nothing and every call or field read returns the default value.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected AndroidJavaObject()
        {
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return default(ReturnType);
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return default(ReturnType);
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            return default(FieldType);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return default(FieldType);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
