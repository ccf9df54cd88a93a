// Stand-in for Unity's bridge to Java classes, here the Android ad class and the Unity player class,
// which exist only on a phone: each call prints the class, the method and its arguments. Nothing is shown.
using System;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		string className;

		public AndroidJavaObject(string className) {
			this.className = className;
		}

		public T GetStatic<T>(string fieldName) {
			return (T)(object)new AndroidJavaObject(className + "." + fieldName);
		}

		public void CallStatic(string methodName, params object[] args) {
			Console.WriteLine("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose() {
		}

		public override string ToString() {
			return className;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}
