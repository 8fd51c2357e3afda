/*
 * Slides a credits image in from the right and out to the left using coroutines, and records
 * whether it has fully arrived.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Credits : MonoBehaviour {

	public Image creditsImage;
	private bool onScreen;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void RemoveScreenCredits(){
		StartCoroutine("RemoveFromScreen");
		// onScreen clears as soon as removal starts, but AddToScreen sets it only after the
		// slide-in ends.
		onScreen = false;
	}

	IEnumerator RemoveFromScreen(){
		float progress = 0;
		// The step starts at the frame time and grows by 0.001 each pass, so the slide speeds up;
		// e.g. from 0.02 the loop reaches 1 after 30 passes.
		float step = Time.deltaTime;
		RectTransform rectTransform = creditsImage.GetComponent<RectTransform>();
		Vector3 from = new Vector3(0,0,0);
		Vector3 to = new Vector3(-1500,0,0);
		while (progress < 1.0f)
		{
			rectTransform.anchoredPosition3D = Vector3.Lerp(from, to, progress);                   
			progress+=step;
			step+=0.001f;
			yield return new WaitForSeconds(0.001f);
		}
		// The loop's last lerp uses progress below 1, so the target is set explicitly.
		rectTransform.anchoredPosition3D = to;
	}

	public void AddScreenCredits(){
		StartCoroutine("AddToScreen");
	}
	
	IEnumerator AddToScreen()
	{
		yield return new WaitForSeconds(0.5f);
		float progress = 0;
		float step = Time.deltaTime;
		RectTransform rectTransform = creditsImage.GetComponent<RectTransform>();
		Vector3 from = new Vector3(1000,0,0);
		Vector3 to = new Vector3(0,0,0);
		while (progress < 1.0f)
		{
			rectTransform.anchoredPosition3D = Vector3.Lerp(from, to, progress);                   
			progress+=step;
			step+=0.001f;
			yield return new WaitForSeconds(0.001f);
		}
		rectTransform.anchoredPosition3D = to;
		onScreen = true;
	}

	public bool isOnScreen(){
		return onScreen;
	}
}
