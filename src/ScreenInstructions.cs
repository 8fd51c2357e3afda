/*
 * Keeps a ready flag and label per player and slides the instructions image in from the right or
 * out to the left. RemoveScreenInstructions marks it off screen at once and resets both players to
 * Press Start only after the slide ends. AddScreenInstructions marks it on screen only once its
 * slide has finished.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class ScreenInstructions : MonoBehaviour
{

    public Image screenInstructionsImage;
    public Text player1Text;
    public Text player2Text;
    bool player1Ready;
    bool player2Ready;
    bool onScreen;

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Ids other than 1 and 2 are ignored.
    /// </summary>
    public void ChangeToReady(int player)
    {
        switch (player)
        {
            case 1:
                {
                    player1Text.text = "Player 1\nReady";
                    player1Text.color = Color.green;
                    player1Ready = true;
                    break;
                }

            case 2:
                {
                    player2Text.text = "Player 2\nReady";
                    player2Text.color = Color.green;
                    player2Ready = true;
                    break;
                }
        }
    }

    public void ChangeToPressStart(int player)
    {
        switch (player)
        {
            case 1:
                {
                    player1Text.text = "PLAYER 1\nPress Start";
                    player1Text.color = Color.red;
                    player1Ready = false;
                    break;
                }

            case 2:
                {
                    player2Text.text = "PLAYER 2\nPress Start";
                    player2Text.color = Color.red;
                    player2Ready = false;
                    break;
                }
        }
    }

    public void RemoveScreenInstructions()
    {
        StartCoroutine("RemoveFromScreen");
        onScreen = false;
    }
    IEnumerator RemoveFromScreen()
    {

        float progress = 0;
        // The step starts at the frame's deltaTime and grows by 0.001 each pass, so the slide
        // speeds up: with a 0.016 start, progress passes 1 after 32 passes. The wait is shorter
        // than a frame, so one pass runs per frame.
        float step = Time.deltaTime;

        RectTransform rectTransform = screenInstructionsImage.GetComponent<RectTransform>();

        Vector3 from = new Vector3(0, 0, 0);
        Vector3 to = new Vector3(-1500, 0, 0);

        while (progress < 1)
        {

            rectTransform.anchoredPosition3D = Vector3.Lerp(from, to, progress);
            progress += step;
            step += 0.001f;
            yield return new WaitForSeconds(0.001f);
        }
        // The last Lerp ran with progress below 1, so the end position is set exactly.
        rectTransform.anchoredPosition3D = to;
        ChangeToPressStart(1);
        ChangeToPressStart(2);

    }

    public void AddScreenInstructions()
    {
        StartCoroutine("AddToScreen");
    }

    IEnumerator AddToScreen()
    {

        // Half a second passes before the slide begins.
        yield return new WaitForSeconds(0.5f);

        float progress = 0;
        float step = Time.deltaTime;

        RectTransform rectTransform = screenInstructionsImage.GetComponent<RectTransform>();

        Vector3 from = new Vector3(1000, 0, 0);
        Vector3 to = new Vector3(0, 0, 0);

        while (progress < 1)
        {

            rectTransform.anchoredPosition3D = Vector3.Lerp(from, to, progress);
            progress += step;
            step += 0.001f;
            yield return new WaitForSeconds(0.001f);
        }
        rectTransform.anchoredPosition3D = to;

        onScreen = true;
    }

    public bool isOnScreen()
    {
        return onScreen;
    }


    /// <summary>
    /// True only when both players have pressed ready since the last reset to Press Start.
    /// </summary>
    public bool arePlayersReady()
    {
        if (player1Ready && player2Ready)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
