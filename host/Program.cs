// The start: options, then one typed command a line from standard input.
using System;
using System.Text;
using UnityEngine;

public static class Program {
	public static int Main(string[] args) {
		string str_prefs = "game.prefs", str_obb = null, str_scene = null;
		int n_width = 1920, n_height = 1080;
		// Options are read in pairs, so a lone trailing word is ignored. Any unknown option prints
		// usage and exits with 2. --size takes forms like 1280x720 or 1280X720.
		for (int i = 0; i + 1 < args.Length; i += 2) {
			switch (args[i]) {
			case "--prefs": str_prefs = args[i + 1]; break;
			case "--obb": str_obb = args[i + 1]; break;
			case "--scene": str_scene = args[i + 1]; break;
			case "--size":
				string[] wh = args[i + 1].ToLowerInvariant().Split('x');
				n_width = int.Parse(wh[0]);
				n_height = int.Parse(wh[1]);
				break;
			default:
				Console.Error.WriteLine("usage: Host [--prefs FILE] [--obb DIR] [--size WxH] [--scene NAME]");
				return 2;
			}
		}
		Console.OutputEncoding = Encoding.UTF8;
		HostCore.Start(str_prefs, str_obb, n_width, n_height, str_scene);
		string str_line;
		// The loop ends on the quit command, on the engine's own quit request, or at end of input.
		while (!HostCore.flag_quit && !Engine.QuitRequested && (str_line = Console.ReadLine()) != null) {
			string str_out = HostCore.Run(str_line);
			if (str_out.Length > 0) Console.WriteLine(str_out);
		}
		// Pending log lines are flushed when the engine quit by itself. Running quit when it was
		// not typed still saves the prefs.
		if (Engine.QuitRequested) Console.Write(HostCore.NewLog());
		if (!HostCore.flag_quit) HostCore.Run("quit");
		return 0;
	}
}
