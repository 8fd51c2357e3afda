/*
 * Drives a two-player match: a once-a-second countdown leads into the MATCH state, where each
 * round resets both players and runs turns as chained coroutines. Each turn shows a timer, then
 * each player attacks the other, and damage lands after short animation delays. When a turn leaves
 * a player at zero health or less, the other wins the round and a flag; reaching totalRounds shows
 * the winner and sets WIN. currentState gates it all: countdown ticks advance only in COUNTDOWN,
 * and only the countdown sets MATCH.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameManager : MonoBehaviour
{

    public int currentRound = 1;
    public int totalRounds;
    public int currentTurn;
    public float[] turnsTime; // los segundos que dura el turno, pueden ser muchos turnos no solo uno.
    public Player[] players;
    public enum STATES {MAINSCREEN, INSTRUCTIONS, COUNTDOWN, MATCH, WIN, CREDITS};
    public STATES currentState;
    public float strongAttackDamage; //daño de los ataques fuertes
    public float drawAttackDamage; //daño de los ataques de empate
    int countdown = 3; //tiempo inicial del conteo
    public GameObject timerBar; // la barrita que indica el tiempo restante
    public Text winnerTxt; // para declarar el ganador
    CountdownTxt countdownTxt; // la parte del script del conteo
    Vector3 originalTimeBarScale; //me sirve para cuando quiera devolver el tamaño inicial de la barrita de tiempo
    public Text timerText; //texto que me muestra el tiempo restante
    public ElementScreenGraphic elementScreenGraphic;

    // pantallas
    public ScreenInstructions screenInstructions;
    public Credits screenCredits;
    public ScreenMain screenMain;
    public GameObject countDownPanel;

    static GameManager instance;
    /// <summary>
    /// Found in the scene on first use and cached. StartCountdown reads the static field directly,
    /// so Instance must have been read before the countdown runs.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(GameManager)) as GameManager;
            }
            return instance;
        }
    }

    void Awake()
    {
        // If none is found here, StartCountdown looks it up again.
        countdownTxt = FindObjectOfType<CountdownTxt>();
    }
    // Use this for initialization
    void Start()
    {
        AudioManager.PlayBackgroundMusic("menu");
        timerText.text = string.Empty;
    }

    public void CallStartCountDown()
    {
        countdown = 3; // cada vez que llamemos al start, todo empieza de este numero

        if (countdownTxt != null)
        {
            countdownTxt.SetText(string.Empty);
        }

        originalTimeBarScale = timerBar.transform.localScale;
        InvokeRepeating("StartCountdown", 1, 1f); //empieza a jugar el contdown
    }

    /// <summary>
    /// Starting from 3, the ticks show 3, 2, then 1 (which sets the Entry animation on all
    /// players), then FIGHT with the gong and fight music at 0. At -1 it hides the countdown panel,
    /// stops the invoke and starts the match, five ticks in all.
    /// </summary>
    void StartCountdown()
    {
        if (instance.currentState == STATES.COUNTDOWN)
        {
            if (countdownTxt == null)
            {
                countdownTxt = FindObjectOfType<CountdownTxt>();
                countdownTxt.SetText(string.Empty);
            }

            if (countdown == 0)
            {
                countdownTxt.SetText("FIGHT");
                AudioManager.PlaySound("gong");
                AudioManager.PlayBackgroundMusic("fight");
            }
            else if (countdown < 0)
            {

                countdownTxt.transform.parent.gameObject.SetActive(false);

                CancelInvoke("StartCountdown");
                currentState = STATES.MATCH;
                StartRound();
            }
            else
            {
                countdownTxt.SetText(countdown.ToString());

                if (countdown == 1)
                {
                    foreach (Player p in FindObjectsOfType<Player>())
                    {
                        p.SetAnimationState(Player.AnimationState.Entry);
                        p.ChangeAnimationCharacter(2);
                    }
                }
            }
            countdown--;
        }
        else
        {
            // The invoke keeps firing outside COUNTDOWN and only resets the count, so a return to
            // COUNTDOWN starts again from 3.
            countdown = 3;
        }
    }

    /// <summary>
    /// startTurn calls this after every round, even after a win, and the WIN state keeps a new
    /// round from starting. currentTurn carries over between rounds.
    /// </summary>
    void StartRound()
    {
        if (currentState == STATES.MATCH)
        {
            currentRound++;
            players[0].Init();
            players[1].Init();
            StartCoroutine(startTurn());
        }
    }

    void DeclareWinner(Player player)
    {
        winnerTxt.transform.parent.gameObject.SetActive(true);

        if (player.playerId == 1)
        {
            winnerTxt.text = "PLAYER 1 WINS!";
        }

        else if (player.playerId == 2)
        {
            winnerTxt.text = "PLAYER 2 WINS!";
        }
        timerText.text = string.Empty;
        currentState = STATES.WIN;
    }

    /// <summary>
    /// Only a strong or draw pairing schedules damage; any other pairing does nothing. The array
    /// packs receiver, damage and element because StartCoroutine by name passes a single argument.
    /// </summary>
    void SendDamage(Player attacker, Player receiver)
    {
        
        if (Element.isStrongAttack(attacker.currentElement,receiver.currentElement))
        {
           
            object[] values = new object[3];
            values[0] = receiver;
            values[1] = strongAttackDamage;
            values[2] = attacker.currentElement;
            StartCoroutine("waitToPaintStrongAttack", values);
           
            attacker.SetAnimationState(Player.AnimationState.Attack);
            attacker.PlayAttackAnimation();
          

        }
        else if (Element.isDrawAttack(attacker.currentElement, receiver.currentElement))
        {
            object[] values = new object[3];
            values[0] = receiver;
            values[1] = drawAttackDamage;
            values[2] = attacker.currentElement;
          
            StartCoroutine("waitToPaintDrawAttack", values);
           
            attacker.SetAnimationState(Player.AnimationState.Attack);
            attacker.PlayAttackAnimation();
        }
    }

    /// <summary>
    /// Both damage paths land one second after the attack; the strong one also plays the impact
    /// animation halfway through.
    /// </summary>
    IEnumerator waitToPaintStrongAttack(object[] values)
    {
        Player p = (Player)values[0];
        float d = (float)values[1];
        // Unboxing converts nothing, so values[1] must be a float exactly.
        Element.Type e = (Element.Type)values[2];
        yield return new WaitForSeconds(0.5f);
        p.SetAnimationState(Player.AnimationState.Impact);
        yield return new WaitForSeconds(0.5f);
        p.TakeDamage(d, e);
    }

    IEnumerator waitToPaintDrawAttack(object[] values)
    {
        Player p = (Player)values[0];
        float d = (float)values[1];
        Element.Type e = (Element.Type)values[2];

        yield return new WaitForSeconds(1f);
        p.TakeDamage(d, e);

    }

    IEnumerator startTurn()
    {
        float waitTime;

        
        // Turns beyond the array reuse its last entry: with {5, 4, 3}, turn 0 waits 5 and turn 7
        // waits 3. The array needs at least one entry.
        if (currentTurn >= turnsTime.Length)
        {
            waitTime = turnsTime[turnsTime.Length - 1];
        }
        else
        {
            waitTime = turnsTime[currentTurn];
        }

        
        // Waits for the full countdown, then for the damage it triggers, which lands a second
        // later from the coroutines above; the extra frame lets a hit due in that frame land first.
        yield return StartCoroutine(startTimer(waitTime));
        yield return new WaitForSeconds(1f);
        yield return null;
        currentTurn++;
       

        // Turns keep chaining only while both players have health above zero.
        if (players[0].currentHp > 0 && players[1].currentHp > 0)
        {
            StartCoroutine(startTurn());
        }
        else if (players[0].currentHp <= 0)
        {
            // If both fall in the same turn, player 2 takes the round because this branch is
            // checked first. The flag at the old win count lights before the count rises: with
            // totalRounds 2, the wins light flags 0 and 1, and the second win declares the winner.
            players[1].banderas[players[1].roundsWon].gameObject.SetActive(true);
            players[1].roundsWon++;
            if (players[1].roundsWon >= totalRounds)
            {
                DeclareWinner(players[1]);
                currentState = GameManager.STATES.WIN;
                players[0].HideLifeBars();
                players[1].HideLifeBars();
            }
            print("p2: " + players[1].roundsWon);
            StartRound();
        }
        else if (players[1].currentHp <= 0)
        {
            players[0].banderas[players[0].roundsWon].gameObject.SetActive(true);
            players[0].roundsWon++;
            if (players[0].roundsWon >= totalRounds)
            {
                DeclareWinner(players[0]);
                currentState = GameManager.STATES.WIN;
                players[0].HideLifeBars();
                players[1].HideLifeBars();
            }
            print("p1: " + players[0].roundsWon);
            StartRound();
        }
    }

    /// <summary>
    /// After a first one-second pause, a waitTime of 3 shows 3, 2, 1, 0 a second apart, then stops
    /// at -1 five seconds in; 2.5 shows 2.5, 1.5, 0.5. players[0] then attacks first, then
    /// players[1].
    /// </summary>
    IEnumerator startTimer(float waitTime)
    {
        yield return new WaitForSeconds(1);
        float timeCounter = waitTime;
        do
        {   
            
            timerText.text = timeCounter.ToString();
            timeCounter--;
            yield return new WaitForSeconds(1);
        } while (timeCounter >= 0);
        SendDamage(players[0], players[1]);
        SendDamage(players[1], players[0]);
    }

}
