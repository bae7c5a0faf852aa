/*
 * Colours a difficulty button each time it is enabled, based on the stored completion state of the
 * selected level. The GameObject's name picks the difficulty suffix passed to
 * LevelButtons.GetCompletedLevelTime: "e", "", "h" or "i". Green is the default, and the returned
 * string can change it.
 */
using UnityEngine;
using UnityEngine.UI;


public class CompletedButton : MonoBehaviour
{
	private Image ButtonImage;
	private DBUI DBUIScript;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	void OnEnable ()
	{
		// Looked up on every enable, so levelSelected is read fresh each time. A GameObject named
		// DBUI with a DBUI component must exist.
		DBUIScript = GameObject.Find("DBUI").GetComponent<DBUI>();
		ButtonImage = gameObject.GetComponent<Image>();
		
		if(gameObject.name == "CompletedEasy")
		{
		ButtonImage.color = new Color(0.4f,0.6f,0.4f,1f);
		string completedLevelTime = LevelButtons.GetCompletedLevelTime("level"+DBUIScript.levelSelected, "e");
		// "Play" turns the button orange and "" turns it dark grey. Null or any other string
		// leaves it green.
		if(completedLevelTime != null)
		{
		switch(completedLevelTime)
		{
			case "Play": ButtonImage.color = new Color(0.75f,0.55f,0.2f,1f); break;
			case "": ButtonImage.color = new Color(75f/255f,75f/255,75f/255,1f); break;
		}
		}
		}
		
		if(gameObject.name == "CompletedNormal")
		{
		ButtonImage.color = new Color(0.4f,0.6f,0.4f,1f);
		string completedLevelTime = LevelButtons.GetCompletedLevelTime("level"+DBUIScript.levelSelected, "");
		if(completedLevelTime != null)
		{
		switch(completedLevelTime)
		{
			case "Play": ButtonImage.color = new Color(0.75f,0.55f,0.2f,1f); break;
			case "": ButtonImage.color = new Color(75f/255f,75f/255,75f/255,1f); break;
		}
		}
		}
		
		if(gameObject.name == "CompletedHard")
		{
		ButtonImage.color = new Color(0.4f,0.6f,0.4f,1f);
		string completedLevelTime = LevelButtons.GetCompletedLevelTime("level"+DBUIScript.levelSelected, "h");
		if(completedLevelTime != null)
		{
		switch(completedLevelTime)
		{
			case "Play": ButtonImage.color = new Color(0.75f,0.55f,0.2f,1f); break;
			case "": ButtonImage.color = new Color(75f/255f,75f/255,75f/255,1f); break;
		}
		}
		}
		
		if(gameObject.name == "CompletedInsane")
		{
		ButtonImage.color = new Color(0.4f,0.6f,0.4f,1f);
		string completedLevelTime = LevelButtons.GetCompletedLevelTime("level"+DBUIScript.levelSelected, "i");
		if(completedLevelTime != null)
		{
		switch(completedLevelTime)
		{
			case "Play": ButtonImage.color = new Color(0.75f,0.55f,0.2f,1f); break;
			case "": ButtonImage.color = new Color(75f/255f,75f/255,75f/255,1f); break;
		}
		}
		}

	}
}
