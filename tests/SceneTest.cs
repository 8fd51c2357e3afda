using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Loads scene 0 through the example's scene builder and drives it as the host does: buttons and
/// time only. The console is captured, so the stand-ins' sound and rumble lines can be read.
/// </summary>
public abstract class SceneTest
{
	protected readonly StringWriter output = new StringWriter();

	protected SceneTest()
	{
		System.Console.SetOut(output);
		Engine.Clear();
		Engine.scenes = new System.Action[] { Scene0.Build };
		Scene0.Build();
	}

	protected static GameManager Manager
	{
		get { return GameManager.Instance; }
	}

	protected static Player Player(int id)
	{
		return Manager.players[id - 1];
	}

	protected static Animator Animator(int id)
	{
		return Player(id).GetComponent<Animator>();
	}

	protected static float X(Image image)
	{
		return image.GetComponent<RectTransform>().anchoredPosition3D.x;
	}

	protected static void Press(params string[] buttons)
	{
		foreach (string button in buttons)
			Engine.Press(button);
		Engine.Run(Time.deltaTime);
	}

	protected static void Wait(float seconds)
	{
		Engine.Run(seconds);
	}

	protected static void WaitFor(System.Func<bool> condition)
	{
		for (int frame = 0; frame < 60 * 200 && !condition(); frame++)
			Engine.Run(Time.deltaTime);
		Assert.True(condition());
	}

	protected static void StartCountdown()
	{
		Press("Submit1");
		Wait(1.5f);
		Press("Submit1", "Submit2");
	}

	protected static void StartMatch()
	{
		StartCountdown();
		Wait(5.5f);
	}
}
