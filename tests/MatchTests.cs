/*
 * Plays matches with SceneTest's button and time helpers and checks element choice, the turn
 * timer, damage, draws, winning, reloading and how sounds pick audio sources. Sounds and rumbles
 * are checked by searching the captured console text. Attacking reads a player's animator "attack"
 * flag and marks the moment a turn resolves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : SceneTest
{
	static bool Attacking(int id)
	{
		return Animator(id).GetBool("attack");
	}

	[Fact]
	public void ElementsChangeOnlyWhileIdle()
	{
		StartMatch();
		Press("Fire1");
		Assert.Equal(Element.Type.FIRE, Player(1).currentElement);
		Assert.True(Player(1).fire.activeSelf);
		// Only the chosen element's object is shown.
		Assert.False(Player(1).grass.activeSelf || Player(1).water.activeSelf);
		Wait(0.5f);
		// Half a second later player 1's chosen button is scaled to 1.5 and every other button,
		// player 2's included, to 0.8.
		Assert.Equal(1.5f, Manager.elementScreenGraphic.buttonBP1.transform.localScale.x);
		Assert.Equal(0.8f, Manager.elementScreenGraphic.buttonAP1.transform.localScale.x);
		Assert.Equal(0.8f, Manager.elementScreenGraphic.buttonXP1.transform.localScale.x);
		Assert.Equal(0.8f, Manager.elementScreenGraphic.buttonBP2.transform.localScale.x);

		WaitFor(() => Attacking(1));
		// During an attack a press shows the water object but leaves currentElement on fire; a
		// second later the same press does change it.
		Press("Water1");
		Assert.True(Player(1).water.activeSelf);
		Assert.Equal(Element.Type.FIRE, Player(1).currentElement);
		Wait(1);
		Press("Water1");
		Assert.Equal(Element.Type.WATER, Player(1).currentElement);
	}

	[Fact]
	public void StrongAttacksHitTheReceiverWhenTheTimerEnds()
	{
		List<string> timer = new List<string>();
		StartMatch();
		Press("Fire1");
		// The callback runs every frame and records each distinct timer text, so the countdown
		// appears once per value, from empty through 10 down to 0.
		Engine.Run(11.4f, () =>
		{
			if (timer.Count == 0 || timer[timer.Count - 1] != Manager.timerText.text)
				timer.Add(Manager.timerText.text);
		});
		Assert.Equal(new[] { "", "10", "9", "8", "7", "6", "5", "4", "3", "2", "1", "0" }, timer);
		Assert.False(Attacking(1));
		WaitFor(() => Attacking(1));
		// Only player 1 is attacking, so only the stronger side animates an attack.
		Assert.False(Attacking(2));
		Assert.Contains("sound fuego_ataque", output.ToString());
		Wait(0.4f);
		Assert.True(Player(1).fireAttack.isPlaying);
		Wait(0.2f);
		Assert.True(Animator(2).GetBool("impact"));
		Assert.True(Player(1).receiveDamage.isPlaying);
		// The impact has landed but health has not changed yet. One more second brings a strong
		// hit's 25 damage: 100 to 75, fill 75/100 = 0.75.
		Assert.Equal(100, Player(2).currentHp);

		Vector3 position = Player(2).transform.position;
		float shake = 0, punch = 0;
		// Per-frame sampling shows that the receiver shook sideways and the health bar's scale
		// moved away from 1. Both are back exactly by the end.
		Engine.Run(1.1f, () =>
		{
			shake = System.Math.Max(shake, System.Math.Abs(Player(2).transform.position.x - position.x));
			punch = System.Math.Max(punch, System.Math.Abs(Player(2).healthBar.transform.localScale.x - 1));
		});
		Assert.Equal(75, Player(2).currentHp);
		Assert.Equal(100, Player(1).currentHp);
		Assert.Equal(0.75f, Player(2).healthBar.GetComponent<Image>().fillAmount);
		Assert.True(Animator(2).GetBool("idle") && Animator(1).GetBool("idle"));
		Assert.Contains("sound punch", output.ToString());
		Assert.Contains("rumble Two 0.5 0.2", output.ToString());
		Assert.EndsWith("rumble Two 0 0", output.ToString().Trim());
		Assert.True(shake > 0 && punch > 0);
		Assert.Equal(position.x, Player(2).transform.position.x);
		Assert.Equal(1, Player(2).healthBar.transform.localScale.x);

		// Water beats fire, so player 2 loses another 25, going from 75 to 50.
		Press("Water1", "Fire2");
		WaitFor(() => Attacking(1));
		Wait(0.4f);
		Assert.True(Player(1).waterAttack.isPlaying);
		Assert.True(Player(1).waterAttack.GetComponentsInChildren<ParticleSystem>()[1].isPlaying);
		Wait(1);
		Assert.Equal(50, Player(2).currentHp);
		Assert.Contains("sound agua_ataque", output.ToString());
	}

	[Fact]
	public void DrawsCostBothPlayersAndSendTheGrassWave()
	{
		StartMatch();
		// With no presses both attack in the same turn, and the draw costs each player 10.
		WaitFor(() => Attacking(1) && Attacking(2));
		float attackTime = Time.time;
		Assert.Contains("sound viento_ataque", output.ToString());
		Wait(1.1f);
		Assert.Equal(90, Player(1).currentHp);
		Assert.Equal(90, Player(2).currentHp);
		// Each grass wave heads to the opponent's side: player 1's toward positive x, player 2's
		// toward negative x.
		Assert.True(Player(1).grassFXAttack.transform.position.x > 0);
		Assert.True(Player(2).grassFXAttack.transform.position.x < 0);
		Wait(3);
		Assert.Equal(0, Player(1).grassFXAttack.transform.position.x);

		// Each turn lasts its turnsTime entry plus 3 s and a frame, and the last entry is reused.
		foreach (float turnTime in new float[] { 8, 5, 5 })
		{
			WaitFor(() => Attacking(1));
			Assert.Equal(turnTime + 3 + Time.deltaTime, Time.time - attackTime, 2);
			attackTime = Time.time;
			Wait(1.1f);
		}
		// Three more draws at 10 each take player 2 from 90 to 60.
		Assert.Equal(60, Player(2).currentHp);
	}

	static void PlayToWin()
	{
		StartMatch();
		Press("Fire1");
		// By the time player 1's first flag shows, player 2's health is back at 100 and the match
		// goes on. The WIN state comes with player 1's second flag.
		WaitFor(() => Player(1).banderas[0].activeSelf);
		Assert.Equal(100, Player(2).currentHp);
		Wait(1.1f);
		Assert.Equal(100, Player(2).currentHp);
		Assert.Equal(GameManager.STATES.MATCH, Manager.currentState);
		Assert.False(Player(1).banderas[1].activeSelf);
		WaitFor(() => Manager.currentState == GameManager.STATES.WIN);
	}

	[Fact]
	public void TheFirstToWinTotalRoundsWins()
	{
		PlayToWin();
		Assert.True(Manager.winnerTxt.transform.parent.gameObject.activeSelf);
		Assert.Equal("PLAYER 1 WINS!", Manager.winnerTxt.text);
		Assert.True(Player(1).banderas[1].activeSelf);
		Assert.False(Player(2).banderas[0].activeSelf);
		Assert.False(Player(1).healthBar.GetComponent<Image>().enabled);
		Assert.False(Player(2).healthBarBackground.GetComponent<Image>().enabled);
	}

	[Fact]
	public void SubmitOnTheWinScreenReloadsTheScene()
	{
		PlayToWin();
		GameManager oldManager = Manager;
		Press("Submit2");
		Wait(0.1f);
		// Submit on the win screen rebuilds the scene, so GameManager.Instance is a new object
		// within 0.1 s.
		Assert.NotSame(oldManager, Manager);
		Assert.Equal(GameManager.STATES.MAINSCREEN, Manager.currentState);
		Assert.Equal(0, X(Manager.screenMain.screenMainImage));
		Assert.False(Player(1).banderas[0].activeSelf);
		Assert.Equal("menu", AudioManager.Instance.backgroundAudio.clip.name);
		Assert.True(AudioManager.Instance.backgroundAudio.isPlaying);
	}

	[Fact]
	public void SoundsTakeTheLastIdleSourceAndCutTheFirstWhenAllAreBusy()
	{
		Wait(0.1f);
		AudioSource[] sources = AudioManager.Instance.audioSources;
		AudioManager.PlaySound("punch");
		// The first sound takes the last idle source, index 3, and source 0 still has no clip.
		Assert.True(sources[3].isPlaying);
		Assert.Null(sources[0].clip);
		AudioManager.PlaySound("gong");
		AudioManager.PlaySound("gong");
		AudioManager.PlaySound("gong");
		// The three gongs fill sources 2, 1 and 0, so all four are busy. "fight" then replaces
		// source 0's clip, while source 3 keeps punch.
		Assert.True(sources[0].isPlaying);
		AudioManager.PlaySound("fight");
		Assert.Equal("fight", sources[0].clip.name);
		Assert.Equal("punch", sources[3].clip.name);

		string before = output.ToString();
		// An unknown name writes no console line, yet source 0 ends up stopped.
		AudioManager.PlaySound("nothing");
		Assert.Equal(before, output.ToString());
		Assert.False(sources[0].isPlaying);
	}
}
