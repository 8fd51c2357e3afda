/*
 * Checks the particle system every half second after enable. Once neither it nor its children have
 * live particles, it deactivates or destroys the object and stops checking.
 */
using UnityEngine;

[RequireComponent( typeof( ParticleSystem ) )]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;

	void OnEnable()
	{
		StartCoroutine( "CheckIfAlive" );
	}

	System.Collections.IEnumerator CheckIfAlive()
	{
		while ( true )
		{
			yield return new WaitForSeconds( 0.5f );
			if ( !GetComponent<ParticleSystem>().IsAlive( true ) )
			{
				if ( OnlyDeactivate )
					gameObject.SetActive( false );
				else
					Destroy( gameObject );
				break;
			}
		}
	}
}
