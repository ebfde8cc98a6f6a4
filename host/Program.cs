// The start: loads "First Loading" and reads the player's typed commands until `quit` or the end of input.
using System;

static class Program
{
	static int Main(string[] args)
	{
		string data = null;
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--data") data = args[i + 1];
		HostApp app = new HostApp();
		app.Start(data);
		string line;
		while (!app.Quit && (line = Console.ReadLine()) != null)
			app.Run(line);
		return 0;
	}
}
