/*
 * Keeps hit points that getHit lowers by the damage given.
 */
using UnityEngine;

public class Fighter : MonoBehaviour {
	public int health;

	public void getHit (int damage) {
		health -= damage;
	}
}
