using UnityEngine;

public class LevelOneLauncher : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI ()
		{
		var buttonRect = new Rect (20, 40, 300, 30);
           if (GUI.Button(buttonRect, ""))
              {
	       	
     		// Loads the scene at build index 1, not by name.
     		Application.LoadLevel(1);
     		
     		}
     	}
}
