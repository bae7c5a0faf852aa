using UnityEngine;

/// <summary>
/// Pushes the ball each physics step by the steering axes and by the booster wind.
/// </summary>
public class movement : MonoBehaviour {
	public float moveHorizontal;
	public float moveVertical;
	Rigidbody rb;
	DBPlayer DBPlayerScript;

	void Start () {
		rb = GetComponent<Rigidbody>();
		DBPlayerScript = GetComponent<DBPlayer>();
	}

	void FixedUpdate () {
		rb.AddForce(new Vector3(moveHorizontal, 0f, moveVertical) + DBPlayerScript.aktualniVitr);
	}
}
