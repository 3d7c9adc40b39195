// The host program: it does the engine's part, loading the game's scenes and running its frames,
// and plays the game from typed commands.
using System;
using System.Globalization;
using UnityEngine;

// Registers the scenes, loads the main menu and runs one frame so its GUI text exists before the
// first show. Each typed line is one command: click, hold and release add one frame, while press
// and wait run their own frames.
Scenes.register();
Host.Start("mainMenu");
Host.Frame();
show();
string line;
while (!Host.Ended && (line = Console.ReadLine()) != null)
{
	string[] words = line.Trim().Split(' ', 2);
	string argument = words.Length > 1 ? words[1] : string.Empty;
	string[] button = argument.Split(' ');
	float axis = 1;
	if (button.Length > 1)
	{
		// If the number does not parse, TryParse sets axis to 0, so "hold Horizontal x" holds the
		// button at 0.
		float.TryParse(button[1], NumberStyles.Float, CultureInfo.InvariantCulture, out axis);
	}
	switch (words[0])
	{
		case "click": Host.Click(argument); Host.Frame(); break;
		case "press": Host.Press(button[0], axis); break;
		case "hold": Host.Hold(button[0], axis); Host.Frame(); break;
		case "release": Host.Release(button[0]); Host.Frame(); break;
		case "wait":
			float seconds;
			if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) goto default;
			Host.Wait(seconds); break;
		// continue skips show(), so a bad command prints only this help.
		default: Console.WriteLine("commands: click TEXT, press BUTTON [AXIS], hold BUTTON [AXIS], release BUTTON, wait SECONDS"); continue;
	}
	show();
}

static void show()
{
	Console.WriteLine("== " + Application.loadedLevelName);
	Console.WriteLine(Host.Picture());
	Console.WriteLine(string.Join(" ", Host.Text));
}
