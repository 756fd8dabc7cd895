// Stand-in for Unity's bridge to Android's Java classes; there is no device here. Each object keeps
// its class name and arguments, CallStatic and GetStatic answer with values that say where they
// came from, and Call prints the call.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal string className;
		object[] args;

		public AndroidJavaObject (string className, params object[] args)
		{
			this.className = className;
			this.args = args;
		}

		public void Call (string methodName, params object[] args)
		{
			Console.WriteLine ("Android: " + this + "." + methodName + "(" + string.Join (", ", args) + ")");
		}

		public override string ToString ()
		{
			return args.Length == 0 ? className : className + "(" + string.Join (", ", args) + ")";
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }

		public T CallStatic<T> (string methodName, params object[] args)
		{
			return (T)(object)new AndroidJavaObject (className + "." + methodName, args);
		}

		public T GetStatic<T> (string fieldName)
		{
			string name = className + "." + fieldName;
			return typeof (T) == typeof (string) ? (T)(object)name : (T)(object)new AndroidJavaObject (name);
		}
	}
}
