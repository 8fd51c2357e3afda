/*
 * Drives one fighter: each frame it reads that player's buttons, changes the chosen element, keeps
 * the health bar and animator in step, and plays hit feedback. Input names are built by appending
 * playerId to "Fire", "Water", "Grass" and "Submit", and playerId - 1 selects the XInput pad, so
 * ids start at 1. During MATCH the element buttons pick the element, while Submit and Fire move
 * GameManager between the main, instructions, credits and win screens. TakeDamage lowers
 * currentHp, rescales the bar against initialHp, and picks shake and rumble strength by comparing
 * the damage with GameManager's configured amounts.
 */
using UnityEngine;
using XInputDotNetPure;
using System.Collections;
public class Player : MonoBehaviour {

	public ParticleSystem waterAttack;
	public ParticleSystem fireAttack;
	public ParticleSystem receiveDamage;
	/// <summary>
	/// Used as the input-name suffix and, minus one, as the gamepad index, so 1 maps to
	/// PlayerIndex.One.
	/// </summary>
	public int playerId;
	public int roundsWon;
	public Element.Type currentElement;
	public GameObject fire;
	public GameObject water;
	public GameObject grass;
	
	public GameObject healthBar;
	public GameObject healthBarBackground;
	/// <summary>
	/// Divisor for the bar fill in ResizeLifebar, so it must be nonzero.
	/// </summary>
	public float initialHp;
	public float currentHp;

	public GameObject grassFXEntry;
	public ParticleSystem grassFXHit;
	public GrassAttack grassFXAttack;


	public GameObject[] banderas;

	/// <summary>
	/// Victory has no case in SetAnimationState, so passing it leaves the animator bools as they
	/// were.
	/// </summary>
	public enum AnimationState {Entry, Idle, Attack, Impact,Victory, Fatality,MegaImpact};
	private Animator animator;
	void Awake()
	{
		// Cached here so Start and Update can use the animator.
		animator = GetComponent<Animator>();
	}
	// Use this for initialization
	void Start () {
        // Bars stay hidden until UpdateInput first sees the MATCH state.
        healthBar.GetComponent<UnityEngine.UI.Image>().enabled = false;
        healthBarBackground.GetComponent<UnityEngine.UI.Image>().enabled = false;
        currentElement = Element.Type.GRASS;
        // Index 2 is grass, the same numbering ChangeAnimationCharacter uses (1 water, 2 grass, 3
        // fire).
        GameManager.Instance.elementScreenGraphic.SelectButton(playerId, 2);
	}

	public void Init()
	{
		currentHp=initialHp;
	}
	// Update is called once per frame
	void Update () {

		UpdateInput();
	}        
	public void FireAttack() {

		// Skipping while the effect plays avoids restarting it and queuing another delayed damage
		// burst.
		if(!fireAttack.isPlaying)
		{
			print(playerId);
			fireAttack.Play();
			StartCoroutine("ApplyParticleDamage");
		}
	}
	/// <summary>
	/// Plays this object's own receiveDamage effect 0.2 seconds after an attack effect starts.
	/// </summary>
	IEnumerator ApplyParticleDamage()
	{
		yield return new WaitForSeconds(0.2f);
		receiveDamage.Play();
	}

	public void WaterAttack() {
		if(!waterAttack.isPlaying)
		{
			ParticleSystem[] particles= waterAttack.GetComponentsInChildren<ParticleSystem>();

			waterAttack.Play();
			foreach(ParticleSystem p in particles)
			{
				p.Play();
			}
			StartCoroutine("ApplyParticleDamage");
		}
	}

	public void HideLifeBars()
	{
		// Fill goes back to full so the bar starts full when it is shown again.
		healthBar.GetComponent<UnityEngine.UI.Image>().fillAmount = 1.0f;
		healthBar.GetComponent<UnityEngine.UI.Image>().enabled = false;
		healthBarBackground.GetComponent<UnityEngine.UI.Image>().enabled = false;
	}

    public void TakeDamage(float damage,Element.Type damageElement)
    {
        // No clamp, so hp can go below zero; the bar still shows empty because Image.fillAmount is
        // clamped to 0..1.
        currentHp -= damage;
        // Every case is empty, so the damage element does not change the result here.
        switch (damageElement)
        {
            case Element.Type.FIRE:
			
                break;
            case Element.Type.WATER:


                break;
            case Element.Type.GRASS:

                break;
        }

        ResizeLifebar();


        // Exact float comparison: damage equal to drawAttackDamage gets a 0.1 shake, a 1.1 bar
        // punch and 0.2 s of small-motor rumble at 0.5; damage matching neither amount gets no
        // shake or rumble.
        if (damage == GameManager.Instance.drawAttackDamage)
        {
			iTween.ShakePosition(gameObject,new Vector3 (0.1f,0.1f,0), 0.4f);
			iTween.PunchScale(healthBar,new Vector3(1.1f,1.1f,1.1f),0.3f);
			StartCoroutine(controllerVibration(0f,0.5f,0.2f));
	
        }
        else if (damage == GameManager.Instance.strongAttackDamage)
        {
			iTween.ShakePosition(gameObject,new Vector3 (0.5f,0.5f,0), 0.5f);
			iTween.PunchScale(healthBar,new Vector3(1.5f,1.5f,1.5f),0.4f);
			StartCoroutine(controllerVibration(0.5f,0.2f,0.2f));

        }


		// Runs on every hit, whatever the damage amount.
		PlayImpactAnimation();

    }

	public void PlayImpactAnimation()
	{
		AudioManager.PlaySound("punch");

		grassFXHit.Play();
	}

	public void PlayAttackAnimation()
	{
		// Only grass triggers a visual attack effect; fire and water play just a sound.
		if(currentElement.Equals(Element.Type.GRASS))
		{
			AudioManager.PlaySound("viento_ataque");
			grassFXAttack.Attack();
		}
		else if(currentElement.Equals(Element.Type.FIRE))
		{
			AudioManager.PlaySound("fuego_ataque");
		}
		else if(currentElement.Equals(Element.Type.WATER))
		{
			AudioManager.PlaySound("agua_ataque");
		}

	}
	public void DestroyEntryFX()
	{
		grassFXEntry.SetActive(false);
	}
	/// <summary>
	/// Any value other than 1, 2 or 3 leaves the animator unchanged.
	/// </summary>
	public void ChangeAnimationCharacter(int button)
	{

		switch(button)
		{
		case 1:
			animator.SetBool("water",true);
			animator.SetBool("grass",false);
			animator.SetBool("fire",false);
			break;
		case 2:
			animator.SetBool("grass",true);
			animator.SetBool("water",false);
			animator.SetBool("fire",false);
			break;
		case 3: 
			animator.SetBool("fire",true);
			animator.SetBool("water",false);
			animator.SetBool("grass",false);
			break;
		}
	}
	/// <summary>
	/// Each case sets exactly one of the six bools true, so the animator sees one active state flag
	/// at a time.
	/// </summary>
	public void SetAnimationState(AnimationState animationState)
	{

		switch(animationState)
		{
		case AnimationState.Entry:
			animator.SetBool("entry", true);
			animator.SetBool("idle",false);
			animator.SetBool("attack",false);
			animator.SetBool("fatality",false);
			animator.SetBool("impact",false);
			animator.SetBool("megaImpact",false);

			// Hidden again by DestroyEntryFX.
			grassFXEntry.SetActive(true);
			break;
		case AnimationState.Idle:
			animator.SetBool("entry", false);
			animator.SetBool("idle",true);
			animator.SetBool("attack",false);
			animator.SetBool("fatality",false);
			animator.SetBool("impact",false);
			animator.SetBool("megaImpact",false);
			break;
		case AnimationState.Attack:
			animator.SetBool("entry", false);
			animator.SetBool("idle",false);
			animator.SetBool("attack",true);
			animator.SetBool("fatality",false);
			animator.SetBool("impact",false);
			animator.SetBool("megaImpact",false);

			break;
		case AnimationState.Fatality:
			animator.SetBool("entry", false);
			animator.SetBool("idle",false);
			animator.SetBool("attack",false);
			animator.SetBool("fatality",true);
			animator.SetBool("impact",false);
			animator.SetBool("megaImpact",false);
			break;
		case AnimationState.Impact:
			animator.SetBool("entry", false);
			animator.SetBool("idle",false);
			animator.SetBool("attack",false);
			animator.SetBool("fatality",false);
			animator.SetBool("impact",true);
			animator.SetBool("megaImpact",false);
			break;
		case AnimationState.MegaImpact:
			animator.SetBool("entry", false);
			animator.SetBool("idle",false);
			animator.SetBool("attack",false);
			animator.SetBool("fatality",false);
			animator.SetBool("impact",false);
			animator.SetBool("megaImpact",true);
			break;
		}
	}
    void ResizeLifebar()
    {
        // Example: initialHp 100 and currentHp 75 give a fill of 0.75.
        healthBar.GetComponent<UnityEngine.UI.Image>().fillAmount = currentHp / initialHp;
    }

    void UpdateInput() {

		if(GameManager.Instance.currentState==GameManager.STATES.MATCH)
		{
			// On the first MATCH frame this re-enables bars hidden by Start or HideLifeBars.
			if(!healthBar.GetComponent<UnityEngine.UI.Image>().enabled)
			{
		        healthBar.GetComponent<UnityEngine.UI.Image>().enabled = true;
		        healthBarBackground.GetComponent<UnityEngine.UI.Image>().enabled = true;
				
				
			}
		    //CHANGING THE ELEMENT*****

		    if (Input.GetButtonDown ("Fire" + playerId)) {
		
		        // The effect objects switch at once, but currentElement, the animator and the
		        // selection graphic change only while the idle bool is true, so a press during an
		        // attack shows the new object without changing the element used.
		        fire.SetActive (true);
		        water.SetActive (false);
		        grass.SetActive (false);

				if(animator.GetBool("idle"))
				{
					currentElement = Element.Type.FIRE;
					ChangeAnimationCharacter(3);
					GameManager.Instance.elementScreenGraphic.SelectButton(playerId,3);
		    		}
			}
			else if (Input.GetButtonDown ("Water" + playerId)) {
		
		        fire.SetActive (false);
		        water.SetActive (true);
		        grass.SetActive (false);
				if(animator.GetBool("idle"))
				{
					currentElement = Element.Type.WATER;
					ChangeAnimationCharacter(1);
					GameManager.Instance.elementScreenGraphic.SelectButton(playerId,1);
					}
		    	}
			else if (Input.GetButtonDown ("Grass" + playerId)) {
		
		        fire.SetActive (false);
		        water.SetActive (false);
		        grass.SetActive (true);
				if(animator.GetBool("idle"))
				{
					currentElement = Element.Type.GRASS;
					ChangeAnimationCharacter(2);
					GameManager.Instance.elementScreenGraphic.SelectButton(playerId,2);
				}
			}

        }

        //SUBMIT BUTTON CONTROL
		if (Input.GetButtonDown ("Submit" + playerId)) {
						// This check sits outside the MATCH block, so Submit is read in every
						// state, and the Fire check below is an else-if, so in a frame with both
						// presses only Submit is handled.
						if(GameManager.Instance.currentState==GameManager.STATES.INSTRUCTIONS)
						{
								if (GameManager.Instance.screenInstructions.isOnScreen()) {
									// Each player marks themselves ready; the countdown starts
									// only when arePlayersReady holds, and moving to COUNTDOWN
									// stops further Submits from acting here.
									GameManager.Instance.screenInstructions.ChangeToReady(playerId);
									
									if (GameManager.Instance.screenInstructions.arePlayersReady()) {
										GameManager.Instance.screenInstructions.RemoveScreenInstructions ();
										GameManager.Instance.countDownPanel.SetActive (true);
										GameManager.Instance.CallStartCountDown ();
										GameManager.Instance.currentState = GameManager.STATES.COUNTDOWN;

									}
								}
						}
						else if(GameManager.Instance.currentState==GameManager.STATES.MAINSCREEN)
						{
								if (GameManager.Instance.screenMain.isOnScreen()) {
									GameManager.Instance.screenMain.RemoveScreenMain();
									// Guard keeps the instructions screen from being added twice.
									if(!GameManager.Instance.screenInstructions.isOnScreen())
									{
									GameManager.Instance.screenInstructions.AddScreenInstructions();
									GameManager.Instance.currentState=GameManager.STATES.INSTRUCTIONS;
									}
								}
						}
						else if(GameManager.Instance.currentState==GameManager.STATES.WIN)
						{
							GameManager.Instance.winnerTxt.transform.parent.gameObject.SetActive(false);
							GameManager.Instance.screenMain.AddScreenMain();
							GameManager.Instance.currentState=GameManager.STATES.MAINSCREEN;
							// Reloads the first scene after the state is set back to MAINSCREEN.
							Application.LoadLevel(0);

						}
						
			} else if (Input.GetButtonDown ("Fire" + playerId)) {
				// The same Fire button also picks the fire element during MATCH; here it toggles
				// between the main and credits screens.
				if(GameManager.Instance.currentState==GameManager.STATES.MAINSCREEN)
				{
					if(GameManager.Instance.screenMain.isOnScreen())
					{
							GameManager.Instance.currentState=GameManager.STATES.CREDITS;
							GameManager.Instance.screenMain.RemoveScreenMain();
							GameManager.Instance.screenCredits.AddScreenCredits();
					}
					
				}
				
				else if(GameManager.Instance.currentState==GameManager.STATES.CREDITS)
				{
					if(GameManager.Instance.screenCredits.isOnScreen())
						{
							GameManager.Instance.currentState=GameManager.STATES.MAINSCREEN;
							GameManager.Instance.screenCredits.RemoveScreenCredits();
							GameManager.Instance.screenMain.AddScreenMain();
							
						}
				}

			}      
	}

	IEnumerator controllerVibration(float bigMotor,float smallMotor,float duration)
	{
		// Motor strengths run from 0 to 1; both motors are set back to 0 after the wait.
		GamePad.SetVibration ((PlayerIndex)(playerId - 1), bigMotor, smallMotor);
		yield return new WaitForSeconds (duration);
		GamePad.SetVibration ((PlayerIndex)(playerId - 1), 0,0);

	}

	void OnDestroy()
	{
		// Coroutines stop when the object is destroyed, so this turns off rumble a pending
		// controllerVibration would otherwise never stop.
		GamePad.SetVibration ((PlayerIndex)(playerId - 1), 0,0);
	}
	
}
