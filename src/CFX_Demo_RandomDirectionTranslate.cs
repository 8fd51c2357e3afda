/*
 * Moves the object along a direction picked once at start, optionally adding gravity drift.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
	public float speed = 30f;
	public bool gravity;

	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	Vector3 dir;

	void Start()
	{
		// The random components are 0 to 360, so the normalised direction never has negative parts
		// before axis masks it and baseDir offsets it.
		dir = new Vector3( Random.Range( 0f, 360f ), Random.Range( 0, 360f ), Random.Range( 0f, 360f ) ).normalized;
		dir.Scale( axis );
		dir += baseDir;
	}

	void Update()
	{
		transform.Translate( dir * speed * Time.deltaTime );
		if ( gravity )
			transform.Translate( Physics.gravity * Time.deltaTime );
	}
}
