// Stand-in for the Android activity that the game runs in, reached through UnityEngine's AndroidJavaClass and
// AndroidJavaObject: it prints each call with its arguments. Its pictures folder is the one that the run sets in
// ANDROID_PICTURES_DIR, else a folder of its own under the temporary folder.
using System;
using System.IO;

namespace UnityEngine {

	public class AndroidJavaObject {
		public void Call(string methodName, params object[] args) {
			Console.WriteLine("android: " + methodName + "(" + string.Join(", ", args) + ")");
		}

		// The one call that answers: the pictures folder.
		public T Call<T>(string methodName, params object[] args) {
			Call(methodName, args);
			string dir = Environment.GetEnvironmentVariable("ANDROID_PICTURES_DIR");
			if (string.IsNullOrEmpty(dir)) {
				dir = Path.Combine(Path.GetTempPath(), "spirograph-pictures");
			}
			Directory.CreateDirectory(dir);
			return (T)(object)dir;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) {}

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() {
			return new T();
		}
	}
}
