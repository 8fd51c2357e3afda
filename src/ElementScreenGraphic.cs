/*
 * Highlights one of three element buttons per player by scaling it up and the other two down with
 * short iTween animations.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementScreenGraphic : MonoBehaviour {

	public Image buttonXP1;
	public Image buttonAP1;
	public Image buttonBP1;

	public Image buttonXP2;
	public Image buttonAP2;
	public Image buttonBP2;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// player 1 or 2 picks the button set. button 0 shrinks all three, 1 highlights X, 2 highlights
	/// A and 3 highlights B. Any other value does nothing.
	/// </summary>
	public void SelectButton(int player, int button){
		switch (player) {
		case 1:
			switch(button){
			case 0:
				ButtonDeselectedEffect(buttonXP1);
				ButtonDeselectedEffect(buttonAP1);
				ButtonDeselectedEffect(buttonBP1);
				break;
			case 1:
				ButtonSelectedEffect(buttonXP1);
				ButtonDeselectedEffect(buttonAP1);
				ButtonDeselectedEffect(buttonBP1);
				break;
			case 2:
				ButtonSelectedEffect(buttonAP1);
				ButtonDeselectedEffect(buttonXP1);
				ButtonDeselectedEffect(buttonBP1);
				break;
			case 3:
				ButtonSelectedEffect(buttonBP1);
				ButtonDeselectedEffect(buttonAP1);
				ButtonDeselectedEffect(buttonXP1);
				break;
			}
			break;
			
		// Same button mapping, applied to player 2's images.
		case 2:
			switch(button){
			case 0:
				ButtonDeselectedEffect(buttonXP2);
				ButtonDeselectedEffect(buttonAP2);
				ButtonDeselectedEffect(buttonBP2);
				break;
			case 1:
				ButtonSelectedEffect(buttonXP2);
				ButtonDeselectedEffect(buttonAP2);
				ButtonDeselectedEffect(buttonBP2);
				break;
			case 2:
				ButtonSelectedEffect(buttonAP2);
				ButtonDeselectedEffect(buttonXP2);
				ButtonDeselectedEffect(buttonBP2);
				break;
			case 3:
				ButtonSelectedEffect(buttonBP2);
				ButtonDeselectedEffect(buttonAP2);
				ButtonDeselectedEffect(buttonXP2);
				break;
			}
			break;
		}
	}

	private void ButtonSelectedEffect(Image button){
		// Grows the button to 1.5 over 0.2 seconds. Deselected buttons shrink to 0.8, so the
		// selected one ends about 1.9 times the others' size.
		iTween.ScaleTo(button.gameObject, new Vector3(1.5f,1.5f,0f), 0.2f);
	}

	private void ButtonDeselectedEffect(Image button){
		iTween.ScaleTo(button.gameObject, new Vector3(0.8f,0.8f,0f), 0.2f);
	}
}
