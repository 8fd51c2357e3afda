/*
 * Drives the menus as a player would: main screen, credits, instructions and ready-up, countdown
 * and camera intro. It checks state, screen positions, texts and music. Screens slide by anchored
 * x, from 0 on screen to -1500 off screen, and a slide finishes within 1.5 s.
 */
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
	[Fact]
	public void StartsOnTheMainScreenWithTheMenuMusic()
	{
		Wait(0.1f);
		Assert.Equal(GameManager.STATES.MAINSCREEN, Manager.currentState);
		Assert.Equal(0, X(Manager.screenMain.screenMainImage));
		Assert.Equal("menu", AudioManager.Instance.backgroundAudio.clip.name);
		Assert.True(AudioManager.Instance.backgroundAudio.isPlaying);
	}

	[Fact]
	public void FireGoesToTheCreditsAndBackButNotWhileSliding()
	{
		Wait(0.1f);
		Press("Fire1");
		Assert.Equal(GameManager.STATES.CREDITS, Manager.currentState);
		Wait(0.3f);
		// This second press comes 0.3 s into the slide and is ignored, so the state stays at
		// CREDITS.
		Press("Fire1");
		Wait(1.5f);
		Assert.Equal(GameManager.STATES.CREDITS, Manager.currentState);
		Assert.Equal(0, X(Manager.screenCredits.creditsImage));
		Assert.Equal(-1500, X(Manager.screenMain.screenMainImage));

		Press("Fire2");
		Assert.Equal(GameManager.STATES.MAINSCREEN, Manager.currentState);
		Wait(1.5f);
		Assert.Equal(0, X(Manager.screenMain.screenMainImage));
		Assert.Equal(-1500, X(Manager.screenCredits.creditsImage));
	}

	[Fact]
	public void BothPlayersReadyOnTheInstructionsStartTheCountdown()
	{
		Wait(0.1f);
		Press("Submit1");
		Assert.Equal(GameManager.STATES.INSTRUCTIONS, Manager.currentState);
		Wait(1.5f);
		Assert.Equal(0, X(Manager.screenInstructions.screenInstructionsImage));

		// Player 2's ready turns its text green while player 1 is still prompted. The state waits
		// for both players.
		Press("Submit2");
		Assert.Equal("Player 2\nReady", Manager.screenInstructions.player2Text.text);
		Assert.Equal(Color.green, Manager.screenInstructions.player2Text.color);
		Assert.Equal("PLAYER 1\nPress Start", Manager.screenInstructions.player1Text.text);
		Assert.Equal(GameManager.STATES.INSTRUCTIONS, Manager.currentState);

		Press("Submit1");
		Assert.Equal(GameManager.STATES.COUNTDOWN, Manager.currentState);
		Assert.True(Manager.countDownPanel.activeSelf);
		Wait(1.5f);
		Assert.Equal(-1500, X(Manager.screenInstructions.screenInstructionsImage));
	}

	[Fact]
	public void CountdownEndsInFightAndTheMatch()
	{
		StartCountdown();
		// The first Text under the panel is the countdown label.
		UnityEngine.UI.Text countdown = Manager.countDownPanel.GetComponentsInChildren<UnityEngine.UI.Text>()[0];
		// Counting from the countdown start: "3" at 1.5 s, "2" at 2.5 s, "1" at 3.5 s with the
		// entry animation, then "FIGHT" at 4.5 s with the gong and fight music. MATCH begins at
		// 5.5 s.
		Wait(1.5f);
		Assert.Equal("3", countdown.text);
		Wait(1);
		Assert.Equal("2", countdown.text);
		Assert.False(Animator(1).GetBool("entry"));
		Wait(1);
		Assert.Equal("1", countdown.text);
		Assert.True(Animator(1).GetBool("entry") && Animator(2).GetBool("grass"));
		Wait(1);
		Assert.Equal("FIGHT", countdown.text);
		Assert.Contains("sound gong", output.ToString());
		Assert.Equal("fight", AudioManager.Instance.backgroundAudio.clip.name);
		Assert.Equal(GameManager.STATES.COUNTDOWN, Manager.currentState);
		Wait(1);
		Assert.False(Manager.countDownPanel.activeSelf);
		Assert.Equal(GameManager.STATES.MATCH, Manager.currentState);
		Assert.Equal(100, Player(1).currentHp);
		Assert.Equal(100, Player(2).currentHp);
	}

	[Fact]
	public void CameraIntroZoomsAfterTheCountdownStarts()
	{
		CameraZoom zoom = Object.FindObjectOfType<CameraZoom>();
		Camera camera = zoom.GetComponent<Camera>();
		StartCountdown();
		Wait(1);
		// One second in, the trees and title are still spread out and the view is 10. By 5.1 s it
		// has zoomed to 5 and the camera is at y = 0.
		Assert.True(zoom.arbolIzq.position.x < 0 && zoom.arbolDer.position.x > 0 && zoom.alebrijeTitle.position.y > 0);
		Assert.Equal(10, camera.orthographicSize);
		Wait(4.1f);
		Assert.Equal(5, camera.orthographicSize);
		Assert.Equal(0, zoom.transform.position.y);

		Engine.Clear();
		Scene0.Build();
		zoom = Object.FindObjectOfType<CameraZoom>();
		camera = zoom.GetComponent<Camera>();
		// With waitAndZoom off and smooth on, the size is partway between 10 and 5 at 2.5 s and
		// reaches 5, to three decimals, by 5.5 s.
		zoom.waitAndZoom = false;
		zoom.smooth = true;
		StartCountdown();
		Wait(2.5f);
		Assert.InRange(camera.orthographicSize, 5.01f, 9.99f);
		Wait(3);
		Assert.Equal(5, camera.orthographicSize, 3);
	}
}
