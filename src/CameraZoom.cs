/*
 * Runs an intro move for an orthographic camera that starts at startSize and startPosition. Update
 * polls the game manager every frame. The first time it reports COUNTDOWN, the zoom flag locks the
 * sequence so it runs once. The sequence slides the scenery away, then either snaps the camera to
 * endSize and endPosition after a delay or tweens it there.
 */
using UnityEngine;

public class CameraZoom: MonoBehaviour{
	public bool smooth=false;
	public bool hideUI = false;
	public RectTransform[] uiToHide;

	public float startSize;
	public float endSize;

	private Camera cam;
	public Transform arbolIzq;
	public Transform arbolDer;
	public Transform alebrijeTitle;
	private bool zoom = false;

	public bool waitAndZoom = true;
	public float zoomTimeInSeconds = 5;

	public Vector3 startPosition = Vector3.zero;
	public Vector3 endPosition = Vector3.zero;

	// Use this for initialization
	void Awake () {
		cam = this.GetComponent<Camera>();
	}

	void Start () {
		cam.orthographicSize = startSize;
		this.transform.position = startPosition;
	}

	void PseudoStart(){
		if (GameManager.Instance.currentState == GameManager.STATES.COUNTDOWN && !zoom) {
			zoom = true;
			cam.orthographicSize = startSize;
			this.transform.position = startPosition;
			
			iTween.MoveBy(arbolIzq.gameObject, new Vector3(-20,15,0), 10);
			iTween.MoveBy(arbolDer.gameObject, new Vector3(20,15,0), 10);
			iTween.MoveBy(alebrijeTitle.gameObject, new Vector3(0,50,0), 20);
			
			// waitAndZoom takes priority over smooth; with both off, only the scenery moves.
			if(waitAndZoom){
				WaitAndZoom();
			}
			else if(smooth==true){
				Smooth();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		PseudoStart();
	}

	private void WaitAndZoom(){	
		this.Invoke("Zoom",zoomTimeInSeconds);
	}

	private void Zoom(){
		cam.orthographicSize = endSize;
		this.transform.position = endPosition;
		// The snap path also reactivates the uiToHide entries when hideUI is set.
		SetUIEnabled(true);
	}

	private void Smooth(){
		// The size eases over zoomTimeInSeconds, but the move takes twice as long; e.g. with 5
		// seconds the size settles at 5 s and the position at 10 s.
		iTween.ValueTo(this.gameObject, iTween.Hash( "from", startSize, "to", endSize, "time", zoomTimeInSeconds, "onUpdate", "SmoothUpdateSize", "easeType", iTween.EaseType.easeOutSine));
		iTween.MoveTo(cam.gameObject, endPosition,zoomTimeInSeconds*2f);
	}

	private void SmoothUpdateSize(float size){
		cam.orthographicSize = size;
	}

	private void SetUIEnabled(bool enabled){
		if(hideUI == true){
			foreach(RectTransform ui in uiToHide){
				ui.gameObject.SetActive(enabled);
			}
		}
	}
}
