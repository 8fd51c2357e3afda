/*
 * Gives the object a random starting orientation, then moves it along its local axis every frame.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
	public float speed = 30f;
	public bool gravity;

	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;
	Vector3 dir;

	void Start()
	{
		dir = new Vector3( Random.Range( 0f, 360f ), Random.Range( 0, 360f ), Random.Range( 0f, 360f ) );
		// rotation masks which Euler angles are randomised; the default forward randomises only Z.
		dir.Scale( rotation );
		transform.localEulerAngles = dir;
	}

	void Update()
	{
		transform.Translate( axis * speed * Time.deltaTime, Space.Self );
	}
}
