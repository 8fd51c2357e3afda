using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: loads scene 0, presses the buttons named on each typed line, runs the time that
/// "wait SECONDS" asks for, and prints the screen whenever it changes.
/// </summary>
public static class Program
{
	static readonly string[] buttons = { "Fire1", "Water1", "Grass1", "Submit1", "Fire2", "Water2", "Grass2", "Submit2" };
	static string lastScreen;

	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.scenes = new Action[] { Scene0.Build };
		Scene0.Build();
		Engine.Run(Time.deltaTime, PrintScreen);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds))
			{
				Engine.Run(seconds, PrintScreen);
				continue;
			}
			bool pressed = false;
			foreach (string word in words)
			{
				if (Array.IndexOf(buttons, word) < 0)
				{
					Console.WriteLine("unknown button " + word);
					continue;
				}
				Engine.Press(word);
				pressed = true;
			}
			if (pressed)
				Engine.Run(Time.deltaTime, PrintScreen);
		}
	}

	static void PrintScreen()
	{
		GameManager manager = GameManager.Instance;
		string screen = InPlace(manager.screenMain.screenMainImage) ? "main"
			: InPlace(manager.screenInstructions.screenInstructionsImage) ? "instructions"
			: InPlace(manager.screenCredits.creditsImage) ? "credits" : "-";
		string text = manager.currentState + " screen " + screen + " camera " + UnityEngine.Object.FindObjectOfType<Camera>().orthographicSize;
		if (manager.countDownPanel.activeSelf)
			text += " countdown " + Quote(manager.countDownPanel.GetComponentsInChildren<Text>()[0]);
		text += " timer " + Quote(manager.timerText);
		if (screen == "instructions")
			text += " " + Quote(manager.screenInstructions.player1Text) + " " + Quote(manager.screenInstructions.player2Text);
		foreach (Player player in manager.players)
			text += " | P" + player.playerId + " " + player.currentElement + " hp " + player.currentHp + " flags " + Array.FindAll(player.banderas, b => b.activeSelf).Length;
		if (manager.winnerTxt.transform.parent.gameObject.activeSelf)
			text += " winner " + Quote(manager.winnerTxt);
		if (text != lastScreen)
			Console.WriteLine("t=" + Time.time.ToString("F2") + " " + text);
		lastScreen = text;
	}

	static bool InPlace(Image image)
	{
		return image.GetComponent<RectTransform>().anchoredPosition3D.x == 0;
	}

	static string Quote(Text text)
	{
		return "\"" + (text.text ?? "").Replace('\n', ' ') + "\"";
	}
}
