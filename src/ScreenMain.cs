/*
 * Pulses the main-screen text every second while enabled in the MAINSCREEN state. Slides the main
 * image in from the right or out to the left with the same accelerating steps as the instructions
 * screen. It starts counted as on screen; removal clears that at once, and sliding in sets it only
 * when done.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScreenMain : MonoBehaviour
{

    public Text screenMainText;
    public Image screenMainImage;
    bool onScreen = true;

    void Start()
    {
    }

    void Update()
    {

    }

    void OnEnable()
    {
        // The state is checked only at enable time, so enabling in any other state leaves the text
        // still.
        if (GameManager.Instance.currentState == GameManager.STATES.MAINSCREEN)
        {
            InvokeRepeating("TextZoom", 1f, 1);
        }
    }

    void OnDisable()
    {
        CancelInvoke("TextZoom");
        // Cancelling can leave the text mid-punch, so its scale is put back to 1.
        screenMainText.transform.localScale = new Vector3(1, 1, 1);
    }

    void TextZoom()
    {

        iTween.PunchScale(screenMainText.gameObject, new Vector3(0.2f, 0.2f, 0), 5);
    }


    public void RemoveScreenMain()
    {
        StartCoroutine("RemoveFromScreen");
        onScreen = false;
    }

    IEnumerator RemoveFromScreen()
    {

        float progress = 0;
        float step = Time.deltaTime;

        RectTransform rectTransform = screenMainImage.GetComponent<RectTransform>();

        Vector3 from = new Vector3(0, 0, 0);
        Vector3 to = new Vector3(-1500, 0, 0);

        while (progress < 1)
        {

            rectTransform.anchoredPosition3D = Vector3.Lerp(from, to, progress);
            progress += step;
            step += 0.001f;
            yield return new WaitForSeconds(0.001f);
        }
        // The last Lerp stopped short of 1, so the end position is set exactly.
        rectTransform.anchoredPosition3D = to;


    }

    public void AddScreenMain()
    {
        StartCoroutine("AddToScreen");
    }

    IEnumerator AddToScreen()
    {

        yield return new WaitForSeconds(0.5f);

        float progress = 0;
        float step = Time.deltaTime;

        RectTransform rectTransform = screenMainImage.GetComponent<RectTransform>();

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
}
