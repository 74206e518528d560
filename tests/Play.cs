using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Drives example/'s host with its own commands and returns what it printed.</summary>
static class Play {
	static Play() {
		// The test runner blocks pool threads of its own; Parse replies need free ones at once.
		System.Threading.ThreadPool.SetMinThreads(16, 16);
	}

	/// <summary>Starts the scene (null: goes on in the current one), runs the ';'-separated commands and fails if a script threw.</summary>
	public static string Run(string scene, string commands) {
		var output = new StringWriter();
		var old = Console.Out;
		Console.SetOut(output);
		Engine.Errors.Clear();
		try {
			if (scene != null) Host.Start(scene);
			foreach (var command in commands.Split(';')) Host.Do(command);
		} finally {
			Console.SetOut(old);
		}
		Assert.Empty(Engine.Errors);
		return output.ToString();
	}

	public static string Submits(int count) {
		return string.Concat(Enumerable.Repeat("click Submit;wait 2.1;", count));
	}

	/// <summary>What the last show printed.</summary>
	public static string Screen(string output) {
		return output.Substring(output.LastIndexOf("on screen in "));
	}

	public static string[] Loaded(string output) {
		return output.Split('\n').Where(l => l.StartsWith("scene: ")).Select(l => l.Substring(7)).ToArray();
	}

	public static GameObject Find(string name) {
		return Engine.Objects.Last(g => g.name == name);
	}
}
