// Stand-in for UnityEngine.AndroidJavaObject: Java calls; there is no Java here, so nothing happens.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public void CallStatic(string methodName, params object[] args) { }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
	}
}
