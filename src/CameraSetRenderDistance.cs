using UnityEngine;

/// <summary>
/// Holds a camera range value set in the Inspector; has no runtime behaviour.
/// </summary>
public class CameraSetRenderDistance : MonoBehaviour
{
	public int cameraRange;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
