/*
 * Component storing one public vector, vitr, editable in the Inspector.
 */
using UnityEngine;

public class Booster : MonoBehaviour {
	public Vector3 vitr;
}
