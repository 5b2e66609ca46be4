using System.Diagnostics;
using System.IO;
using System.Linq;

// Runs the built example in a process of its own, feeds it commands and gives what it prints.
public static class Example {
	public static string run(params string[] commands) {
		// The built example runs beside the test assembly in a new process, so each run starts
		// from a fresh scene.
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "exec \"" + Path.Combine(System.AppContext.BaseDirectory, "example.dll") + "\"");
		info.RedirectStandardInput = true;
		info.RedirectStandardOutput = true;
		info.StandardOutputEncoding = System.Text.Encoding.UTF8;
		// Pictures go to a temporary directory named after this test process's id.
		info.Environment["ANDROID_PICTURES_DIR"] = picturesDir;
		using (Process p = Process.Start(info)) {
			p.StandardInput.Write(string.Join("\n", commands) + "\n");
			// Closing standard input ends the command list; ReadToEnd returns once the process
			// closes its output.
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}

	public static readonly string picturesDir = Path.Combine(Path.GetTempPath(), "spirograph-tests-" + System.Environment.ProcessId);

	// The line of `show` that starts with the words given.
	public static string line(string output, string start) {
		// The last matching line is the latest one shown; null if no line matches.
		return output.Split('\n').LastOrDefault(l => l.StartsWith(start));
	}
}
