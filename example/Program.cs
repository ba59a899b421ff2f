/*
 * Starts the game on the title and plays the host's part: reads the player's input a command a
 * line (click X Y, key escape, pause, wait S) and runs the frames. End of input quits.
 */
using UnityEngine;
using System;
using System.Globalization;

public static class Program {
	public static void Main() {
		Scenes.register();
		Host.start("title");
		string line;
		while(!Host.quitted && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0) continue;
			if(words[0] == "click") {
				Host.clickAt(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
				Host.frame();
			} else if(words[0] == "key") {
				Host.key = words[1];
				Host.frame();
			} else if(words[0] == "pause") {
				Host.pause();
			} else if(words[0] == "wait") {
				for(float t = 0; t < float.Parse(words[1], CultureInfo.InvariantCulture) && !Host.quitted; t += 0.02f)
					Host.frame();
			}
		}
		Application.Quit();
	}
}
