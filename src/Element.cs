/*
 * Defines a three-way cycle of elements: fire beats grass, grass beats water and water beats fire.
 */
using UnityEngine;

public class Element : MonoBehaviour {

	public enum Type{
		FIRE,
		WATER,
		GRASS
	}

	public static bool isStrongAttack(Type attacker, Type receiver){
		if (attacker == Type.FIRE && receiver == Type.GRASS) {
			return true;
		}
		
		if (attacker == Type.WATER && receiver == Type.FIRE) {
			return true;
		}
		
		if (attacker == Type.GRASS && receiver == Type.WATER) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// A draw is the same element on both sides. Every pair that is neither strong nor a draw is a
	/// strong pair reversed.
	/// </summary>
	public static bool isDrawAttack(Type attacker, Type receiver){
		if (attacker == Type.FIRE && receiver == Type.FIRE) {
			return true;
		}
		
		if (attacker == Type.WATER && receiver == Type.WATER) {
			return true;
		}
		
		if (attacker == Type.GRASS && receiver == Type.GRASS) {
			return true;
		}
		
		return false;
	}
}
