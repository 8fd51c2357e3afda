using UnityEngine;

public class CountdownTxt : MonoBehaviour {

	private UnityEngine.UI.Text uiText;

	// Use this for initialization
	void Awake () {
		uiText = GetComponent<UnityEngine.UI.Text>();
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetText(string s){
		uiText.text = s;
		// Only the exact text "FIGHT" triggers the 3x scale-up over one second.
		if (uiText.text.Equals ("FIGHT")) {
			iTween.ScaleTo(uiText.gameObject, Vector3.one * 3f, 1f);
		}
	}
}
