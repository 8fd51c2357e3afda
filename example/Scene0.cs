using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 0 as the engine would load it: the objects, their components and the inspector values
/// that the scripts read, and the animation events of the players' clips.
/// </summary>
public static class Scene0
{
	public static void Build()
	{
		GameManager manager = Add<GameManager>("GameManager");
		manager.totalRounds = 2;
		manager.turnsTime = new float[] { 10, 8, 5 };
		manager.strongAttackDamage = 25;
		manager.drawAttackDamage = 10;
		manager.timerBar = Make("TimerBar");
		manager.timerText = Add<Text>("TimerText");
		GameObject winnerPanel = Make("WinnerPanel");
		manager.winnerTxt = Add<Text>("WinnerText", winnerPanel);
		winnerPanel.SetActive(false);
		manager.countDownPanel = Make("CountdownPanel");
		Add<Text>("CountdownText", manager.countDownPanel).gameObject.AddComponent<CountdownTxt>();
		manager.countDownPanel.SetActive(false);

		AudioManager audioManager = Add<AudioManager>("AudioManager");
		audioManager.soundNames = new[] { "menu", "fight", "gong", "punch", "viento_ataque", "fuego_ataque", "agua_ataque" };
		audioManager.sounds = new AudioClip[audioManager.soundNames.Length];
		for (int i = 0; i < audioManager.sounds.Length; i++)
			audioManager.sounds[i] = new AudioClip(audioManager.soundNames[i], 1);
		audioManager.audioSources = new AudioSource[4];
		for (int i = 0; i < audioManager.audioSources.Length; i++)
			audioManager.audioSources[i] = audioManager.gameObject.AddComponent<AudioSource>();
		audioManager.backgroundAudio = audioManager.gameObject.AddComponent<AudioSource>();
		audioManager.backgroundAudio.loop = true;

		manager.screenMain = Add<ScreenMain>("ScreenMain");
		manager.screenMain.screenMainImage = Add<Image>("MainImage");
		manager.screenMain.screenMainText = Add<Text>("MainTitle", manager.screenMain.screenMainImage.gameObject);
		manager.screenMain.screenMainText.text = "PRESS START";
		manager.screenInstructions = Add<ScreenInstructions>("ScreenInstructions");
		manager.screenInstructions.screenInstructionsImage = OffScreen(Add<Image>("InstructionsImage"));
		manager.screenInstructions.player1Text = Add<Text>("Player1Text", manager.screenInstructions.screenInstructionsImage.gameObject);
		manager.screenInstructions.player1Text.text = "PLAYER 1\nPress Start";
		manager.screenInstructions.player2Text = Add<Text>("Player2Text", manager.screenInstructions.screenInstructionsImage.gameObject);
		manager.screenInstructions.player2Text.text = "PLAYER 2\nPress Start";
		manager.screenCredits = Add<Credits>("Credits");
		manager.screenCredits.creditsImage = OffScreen(Add<Image>("CreditsImage"));

		manager.elementScreenGraphic = Add<ElementScreenGraphic>("ElementScreenGraphic");
		manager.elementScreenGraphic.buttonXP1 = Add<Image>("ButtonXP1");
		manager.elementScreenGraphic.buttonAP1 = Add<Image>("ButtonAP1");
		manager.elementScreenGraphic.buttonBP1 = Add<Image>("ButtonBP1");
		manager.elementScreenGraphic.buttonXP2 = Add<Image>("ButtonXP2");
		manager.elementScreenGraphic.buttonAP2 = Add<Image>("ButtonAP2");
		manager.elementScreenGraphic.buttonBP2 = Add<Image>("ButtonBP2");

		CameraZoom zoom = Add<Camera>("Camera").gameObject.AddComponent<CameraZoom>();
		zoom.startSize = 10;
		zoom.endSize = 5;
		zoom.startPosition = new Vector3(0, 5, -10);
		zoom.endPosition = new Vector3(0, 0, -10);
		zoom.waitAndZoom = true;
		zoom.zoomTimeInSeconds = 5;
		zoom.arbolIzq = Make("ArbolIzq").transform;
		zoom.arbolDer = Make("ArbolDer").transform;
		zoom.alebrijeTitle = Make("AlebrijeTitle").transform;

		manager.players = new[] { AddPlayer(1), AddPlayer(2) };
	}

	static Player AddPlayer(int id)
	{
		Player player = Add<Player>("Player" + id);
		GameObject go = player.gameObject;
		player.playerId = id;
		player.initialHp = 100;
		player.fire = Make("Fire", go);
		player.fire.SetActive(false);
		player.water = Make("Water", go);
		player.water.SetActive(false);
		player.grass = Make("Grass", go);
		player.healthBar = Add<Image>("HealthBar" + id).gameObject;
		player.healthBarBackground = Add<Image>("HealthBarBackground" + id).gameObject;
		player.waterAttack = Add<ParticleSystem>("WaterAttack", go);
		Add<ParticleSystem>("WaterSplash", player.waterAttack.gameObject);
		player.fireAttack = Add<ParticleSystem>("FireAttack", go);
		player.receiveDamage = Add<ParticleSystem>("ReceiveDamage", go);
		player.grassFXHit = Add<ParticleSystem>("GrassFXHit", go);
		player.grassFXEntry = Make("GrassFXEntry", go);
		player.grassFXEntry.SetActive(false);
		player.grassFXAttack = Add<ParticleSystem>("GrassFXAttack", go).gameObject.AddComponent<GrassAttack>();
		player.grassFXAttack.moveVector = new Vector3(id == 1 ? 1 : -1, 0, 0);
		player.banderas = new GameObject[2];
		for (int i = 0; i < player.banderas.Length; i++)
		{
			player.banderas[i] = Make("Bandera" + (i + 1), go);
			player.banderas[i].SetActive(false);
		}

		Animator animator = go.AddComponent<Animator>();
		animator.AddEvent(new[] { "entry" }, 1, "DestroyEntryFX");
		animator.AddEvent(new[] { "entry" }, 1, "SetAnimationState", Player.AnimationState.Idle);
		animator.AddEvent(new[] { "attack", "fire" }, 0.3f, "FireAttack");
		animator.AddEvent(new[] { "attack", "water" }, 0.3f, "WaterAttack");
		animator.AddEvent(new[] { "attack" }, 1, "SetAnimationState", Player.AnimationState.Idle);
		animator.AddEvent(new[] { "impact" }, 0.5f, "SetAnimationState", Player.AnimationState.Idle);
		return player;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static Image OffScreen(Image image)
	{
		image.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1000, 0, 0);
		return image;
	}
}
