using UnityEngine;

/// <summary>
/// Holds a reference to an update canvas; enabling it performs no action.
/// </summary>
public class CheckForUpdate : MonoBehaviour
{
	public GameObject updatecanvas;
	private DBUI DBUIScript;
	
	// Use this for initialization
	void Start ()
	{
		
	}

	void OnEnable ()
	{
	}
}
