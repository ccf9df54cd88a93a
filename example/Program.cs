// Starts the game as Unity would and turns each typed line into input and frames.
using System;
using UnityEngine;

Host.Start();
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) continue;
	try {
		// Frames come after the tap's X Y or the key's name.
		int at = words[0] == "tap" ? 3 : 2;
		int frames = words.Length > at ? int.Parse(words[at]) : 1;
		switch (words[0]) {
			case "tap": Host.Tap(float.Parse(words[1]), float.Parse(words[2]), frames); break;
			case "key": Host.Key(Enum.Parse<KeyCode>(words[1]), frames); break;
			case "wait": Host.Wait(int.Parse(words[1])); break;
			case "hit": Host.Hit(words[1]); break;
			case "pause": Application.Send("OnApplicationPause", true); break;
			case "resume": Application.Send("OnApplicationPause", false); break;
			case "look": Host.Look(); break;
			case "quit": Application.Quit(); break;
			default: throw new FormatException();
		}
	} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
		Console.WriteLine("Cannot read \"" + line + "\": tap X Y [N], key NAME [N], wait N, hit TAG, pause, resume, look, quit");
	}
}
if (!Application.hasQuit) Application.Quit();
