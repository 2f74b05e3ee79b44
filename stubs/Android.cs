// Stand-in for the Android device behind Unity's AndroidJavaClass and AndroidJavaObject: the calls
// made on an object are recorded, and startActivity prints the intent it is given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;
		readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args) => this.className = className;

		// Records the call; as the intent's setters do, it hands back the same object.
		public T Call<T>(string methodName, params object[] args)
		{
			calls.Add(methodName + "(" + string.Join(", ", args) + ")");
			return (T)(object)this;
		}

		public void Call(string methodName, params object[] args)
		{
			if (methodName == "startActivity")
				Console.WriteLine("Android: " + className + ".startActivity " + args[0]);
		}

		public override string ToString() => className + " " + string.Join(" ", calls);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaClass(string className) : base(className) => this.className = className;

		// A constant reads as its qualified name; any other static field as an object of that name.
		public T GetStatic<T>(string fieldName) =>
			typeof(T) == typeof(string) ? (T)(object)(className + "." + fieldName) : (T)(object)new AndroidJavaObject(fieldName);
	}
}
