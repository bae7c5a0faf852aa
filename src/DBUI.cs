/*
 * Runs the game's menus and in-level interface. On Awake it activates the Google Play Games
 * platform and starts a coroutine that fetches the latest build number. It then loads cached
 * values and defaults from PlayerPrefs and shows the on-screen control canvas that matches
 * controlType. Button handlers write direction values into the player's movement component, switch
 * pause through Time.timeScale, and load scenes either by index or by a name built from a level
 * number and a difficulty suffix. LevelCompleted turns the elapsed time into stars, keeps best
 * results and unlock flags in PlayerPrefs, picks the next scene and reports progress to the social
 * platform. The gameState string decides whether Escape may pause.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using GooglePlayGames;





/// <summary>
/// Expects scene objects named aPlayer, LoadingLevel and FaderPanel. Awake and several handlers
/// find them by name and call GetComponent on the result, which throws if an object is absent.
/// </summary>
public class DBUI : MonoBehaviour
{
	
	
    [Header("Game Manager")]
	public int thisGameBuild ;
	/// <summary>
	/// Filled from PlayerPrefs in SetDeviceIDandDefaultPlayerPrefs and from the network in
	/// GetWWWBuild.
	/// </summary>
	public int latestGameBuild ;
	public bool showAdsVersion ;
	public int totalGems ;
	public int activeShopBall ;
	/// <summary>
	/// Read from the PlayerPrefs key DBA, which defaults to 0; RemoveAdsPurchaseCompleted sets it
	/// to 1.
	/// </summary>
	public int DBA ;
	public string deviceID ;
    public bool showFPS ;
    /// <summary>
    /// Set to "Fade" while a fade coroutine runs and to "Playing" when it ends; Update checks it
    /// before letting Escape pause.
    /// </summary>
    public string gameState ;
    /// <summary>
    /// Kept in step with Time.timeScale: true goes with 0 and false with 1.
    /// </summary>
    public bool paused ;
    public int checkpoint ;
    public bool dying ;
    /// <summary>
    /// Scene name chosen by LevelCompleted and loaded by LoadNextLevel.
    /// </summary>
    public string nxtLvltoLoad ;
    public int levelSelected ;
    public int difficultySelected ;
    private movement movementScript;
    /// <summary>
    /// The canvas shown when pausing; PauseToggle swaps it for the settings or main menu canvas
    /// when unpausing.
    /// </summary>
    public GameObject lastMenu ;
	/// <summary>
	/// Values 1 to 4 pick the control canvas; 3 also makes Update poll the virtual axes. A fresh
	/// install gets 4.
	/// </summary>
	public int controlType ;
	/// <summary>
	/// Scene name to achievement and leaderboard ID maps, filled in
	/// LevelCompletedProcessAchievments.
	/// </summary>
	Dictionary<string, string> android_achievments = new Dictionary<string, string>();
	Dictionary<string, string> android_leaderboards = new Dictionary<string, string>();
    

    [Header("GUI Canvas & Text")]
    public GameObject control1canvas ;
    public GameObject control2canvas ;
    public GameObject control3canvas ;
    public GameObject control4canvas ;
    public GameObject pausecanvas;
    public GameObject settingscanvas;
    public GameObject levelcanvas;
	public GameObject leveldifficultycanvas;
	public GameObject mainmenucanvas;
	public GameObject shopmenucanvas;
	public GameObject updatebutton;
    public Text versiontext ;
    public Text ingameleveltext ;
	public Text gemText ;
    public GameObject levelCompletedCanvas ;
    public Text levelCompletedText ;
    int cas  = 0;
    int stars_temp ;
    int nxtLvl  ;
    int actLevel ;
    /// <summary>
    /// Whole seconds of the finished run; actLvlTimeGoogle below holds the same time in
    /// milliseconds for the leaderboard.
    /// </summary>
    int actLvlTime ;
	int actLvlTimeGoogle ;
    int actLvlStars ;
    string actLvlStarsStr ;
    string nxtLvlStr	;
    string actLevelStr;

    bool levelSaved ;
    int score ;
    bool levelSubmited ;
    bool showLeaderboard ;
    public String[] casStr= new String[9] ;
    public String[] starsStr= new String[9] ;
    public String[] scoreStr= new String[9] ;
    string klic ;
    string klicPopis ;
    string levelUnlocked ;
    Text loadingPanel ;
    DBPlayer DBPlayerScript;
    Image faderPanel ;
	/// <summary>
	/// Leaderboard ID for the current scene, or an empty string when the scene has none.
	/// ShowLeaderboard opens it.
	/// </summary>
	string leaderboard ; 
	string achievement ; 



    private void Awake()
    {
        
        
		  
		// Makes PlayGamesPlatform the Social.Active implementation, which the Social calls and
		// casts further down rely on.
		GooglePlayGames.PlayGamesPlatform.Activate();

		// Signs in automatically outside the menu scene, and only after an earlier successful
		// sign-in stored google = 1.
		if(Application.loadedLevelName!="level0" && PlayerPrefs.GetInt("google")==1)
		
		{
		GoogleLogin();
		}
		
		
		  // The coroutine yields on its download and Awake carries on, so the check below uses the
		  // build number stored by an earlier run.
		  StartCoroutine(GetWWWBuild());
		  
		// The update button shows when the stored latest build is greater than this build.
		if(PlayerPrefs.GetInt ("latestGameBuild")>thisGameBuild){
		
		print("update k dizpozici");
		updatebutton.SetActive(true);
		}
		else
		{
		print("update neni k dizpozici");
		updatebutton.SetActive(false);
		
		}
		
     	// The build is shown in thousandths, e.g. 1203 becomes "Version: 1.203".
     	versiontext.text ="Version: "+thisGameBuild/1000.0f;
        movementScript = GameObject.Find("aPlayer").GetComponent<movement>();
        DBPlayerScript=GameObject.Find("aPlayer").GetComponent<DBPlayer>();
        loadingPanel = GameObject.Find("LoadingLevel").GetComponent<Text>();
        // Order matters here. CleanPlayerPrefs seeds totalGems so that the next call finds the key
        // and shows 0 on a first run, and that call also loads controlType before the canvas
        // choice below.
        CleanPlayerPrefs();
        SetDeviceIDandDefaultPlayerPrefs();
        SetIngameLevelText();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // StartFadeIN also clears paused and restores timeScale 1.
        StartFadeIN();
        // Every control canvas is hidden first, then at most one is shown, and only in level
        // scenes.
        control1canvas.SetActive(false);
        control2canvas.SetActive(false);
        control3canvas.SetActive(false);
        control4canvas.SetActive(false);
        levelCompletedCanvas.SetActive(false);
        
        // Scene index 0 is the main menu, which gets no controls.
        if (Application.loadedLevel != 0)
        {
            if (controlType == 1)
            {
                control1canvas.SetActive(true);
            }
            if (controlType == 2)
            {
                control2canvas.SetActive(true);
            }
            if (controlType == 3)
            {
                control3canvas.SetActive(true);
            }
            if (controlType == 4)
            {
                control4canvas.SetActive(true);
            }
            
        }
       
        if (Application.loadedLevel == 0)
        {
            mainmenucanvas.SetActive(true);
            pausecanvas.SetActive(false);

        }
    }

    // Update is called once per frame
    void Update()
    { 
       

        // Mode 3 reads the virtual stick every frame and overwrites both axes. The other modes set
        // the axes through the button callbacks below.
        if (controlType == 3)
        {
            movementScript.moveHorizontal = CrossPlatformInputManager.GetAxisRaw("Horizontal");
            movementScript.moveVertical = CrossPlatformInputManager.GetAxisRaw("Vertical");
        }
        if (controlType == 4)
        {
            
        }
      

        // Escape toggles pause only in level scenes, and not while a fade runs or when gameState
        // is "leveldone".
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (gameState != "leveldone" && gameState != "Fade" && Application.loadedLevel != 0)
            {
                PauseToggle();
            }
        }

        


    }
    public void PauseToggle()
    {
        // A timeScale of 0 freezes scaled time, physics and deltaTime-driven code until unpause
        // sets it back to 1.
        paused = !paused;
        if (paused)
        {
            Time.timeScale = 0;
     
        }
        else
        {
            Time.timeScale = 1;
        }

        if (paused )
        {	  
		
			// Reopens the menu that was open at the last unpause, while all gameplay controls are
			// hidden.
			lastMenu .SetActive(true);
            if (control1canvas != null)
            {
                control1canvas.SetActive(false);
            }
            if (control2canvas != null)
            {
                control2canvas.SetActive(false);
            }
            if (control3canvas != null)
            {
                control3canvas.SetActive(false);
            }
            if (control4canvas != null)
            {
                control4canvas.SetActive(false);
            }
			shopmenucanvas .SetActive(false);

        }
        // Unpausing in the menu scene changes only paused and the time scale; the canvases stay as
        // they are.
        if (paused == false && Application.loadedLevel != 0)
        {
			lastMenu .SetActive(false);
	
			if (controlType == 1)
            {
                control1canvas.SetActive(true);
            }
            if (controlType == 2)
            {
                control2canvas.SetActive(true);
            }
            if (controlType == 3)
            {
                control3canvas.SetActive(true);
            }
            if (controlType == 4)
            {
                control4canvas.SetActive(true);
            }

            // Records which menu to reopen at the next pause: settings stays settings, and the
            // level list maps back to the main menu. This check must run before the canvases are
            // hidden below, because activeInHierarchy would then be false.
            if(settingscanvas.activeInHierarchy)
            {
            lastMenu=settingscanvas;
            }
            if(levelcanvas.activeInHierarchy)
            {
            lastMenu=mainmenucanvas;
            }
            
            settingscanvas.SetActive(false);
            levelcanvas.SetActive(false);
            mainmenucanvas .SetActive(false);
            leveldifficultycanvas .SetActive(false);
			shopmenucanvas .SetActive(false);
			 // Clears any "Loading Level" text left from a menu action.
			 loadingPanel.text = string.Empty;
        }
    }
   
    /// <summary>
    /// Press and release pairs: each Move method sets an axis to 1 or -1, and the matching N method
    /// sets it back to 0 on release.
    /// </summary>
    public void MoveRight()
    {
        movementScript.moveHorizontal = 1;
    }

    public void MoveRightN()
    {
        movementScript.moveHorizontal = 0;
    }

    public void MoveLeft()
    {
        movementScript.moveHorizontal = -1;
    }

    public void MoveLeftN()
    {
        movementScript.moveHorizontal = 0;
    }
    /// <summary>
    /// Stops the player on both axes at once.
    /// </summary>
    public void CancelBothDirections()
    {
        movementScript.moveVertical = 0;
        movementScript.moveHorizontal = 0;
    }
    public void MoveUp()
    {
        movementScript.moveVertical = 1;
    }
    public void MoveUpN()
    {
        movementScript.moveVertical = 0;
    }
    public void MoveDown()
    {
        movementScript.moveVertical = -1;
    }

    public void MoveDownN()
    {
        movementScript.moveVertical = 0;
    }
    /// <summary>
    /// Diagonal buttons set both axes in one call.
    /// </summary>
    public void MoveLeftUp()
    {
        movementScript.moveHorizontal = -1;
        movementScript.moveVertical = 1;
    }
    
    public void MoveRightUp()
    {
        movementScript.moveHorizontal = 1;
        movementScript.moveVertical = 1;
    }
    public void MoveRightDown()
    {
        movementScript.moveHorizontal = 1;
        movementScript.moveVertical = -1;
    }
    public void MoveLeftDown()
    {
        movementScript.moveHorizontal = -1;
        movementScript.moveVertical = -1;
    }


    /// <summary>
    /// Thin wrappers that UI buttons can call.
    /// </summary>
    public void ShowAchievents()
    {
        ShowAchievments();
    }
    public void ShowLeaderboards()
    {
        ShowLeaderboard();
    }

    /// <summary>
    /// Loads by build index.
    /// </summary>
    public void LoadLevel(int level)
    {

        if (level != 1)
        {
            // Level 1 is always allowed. Any other level needs its "level"+n unlock, and levels
            // above 3 are refused.
            if (PlayerPrefs.GetInt("level" + level) == 0)
            {

                return;
            }
        }
        if (level > 3)
        {

            return;
        }
        // The loading text is set before the synchronous load so it shows on the current frame.
        loadingPanel.text = "Loading Level " + level + "...";
        Application.LoadLevel(level);
       
    }

    /// <summary>
    /// Builds the scene name from the level number plus a difficulty suffix: level 2 with
    /// difficulty 3 gives "level2h", and Normal uses no suffix and gives "level2". The same string
    /// is the PlayerPrefs unlock key, and the scene loads only when that key holds 1. A
    /// difficultySelected outside 1 to 4 keeps the suffix from the previous call; on a first call
    /// klic is null, which joins as an empty string.
    /// </summary>
    public void LoadLevelDiff()
    {

        Text loadingText = GameObject.Find("LoadingLevel").GetComponent<Text>();

        if (difficultySelected == 1)
        {
            klic = "e";
            klicPopis = "(Easy)";
        }
        if (difficultySelected == 2)
        {
            klic = "";
            klicPopis = "(Normal)";
        }
        if (difficultySelected == 3)
        {
            klic = "h";
            klicPopis = "(Hard)";
        }
        if (difficultySelected == 4)
        {
            klic = "i";
            klicPopis = "(Insane)";
        }


        if (PlayerPrefs.GetInt("level" + levelSelected + klic) == 1)
        {
            loadingText.text = "Loading Level " + levelSelected + " " + klicPopis + " ...";
            Application.LoadLevel("level" + levelSelected + klic);
        }
        else
        {
            // A locked choice only clears the loading text.
            loadingText.text = "";
        }


    }

    public void SetLevelSelected(int level)
    {
        levelSelected = level;
    }
    public void SetDifficultySelected(int diff)
    {
        difficultySelected = diff;

    }

    /// <summary>
    /// Uses the scene name that LevelCompleted stored; it falls back to "level0" unless an Easy
    /// level 1 to 3 was finished.
    /// </summary>
    public void LoadNextLevel()
    { 
         Application.LoadLevel(nxtLvltoLoad);
    }
    /// <summary>
    /// Reloads the current scene by its build index.
    /// </summary>
    public void ReplayLevel()
    {
        int level = Application.loadedLevel;
        Text loadingText = GameObject.Find("LoadingLevel").GetComponent<Text>();
        loadingText.text = "Loading Level " + level + "...";
        Application.LoadLevel(level);
    }

    /// <summary>
    /// Saves the mode at once and zeroes both axes, so input held under the old mode does not keep
    /// the player moving.
    /// </summary>
    public void SetControlType(int control)
    {
        controlType = control;
        PlayerPrefs.SetInt("controlType", control);
        PlayerPrefs.Save();
        movementScript.moveHorizontal = 0;
        movementScript.moveVertical = 0;
    }


    public void ToggleFPS()
    {
        showFPS = !showFPS;
    }

    /// <summary>
    /// FPS uses unscaledDeltaTime, so it still shows while paused, e.g. a frame of 0.016 s shows
    /// 63.
    /// </summary>
    void OnGUI()
    {
        if (showFPS)
        {
            GUI.Label(new Rect(10, 10, 100, 20), "FPS: " + Mathf.RoundToInt(1.0f / Time.unscaledDeltaTime));
        }
    }

    /// <summary>
    /// In the menu scene this continues from the furthest unlocked level. It checks Hard levels 3,
    /// 2 and 1 first, then Normal 3 and 2, then Easy 3 and 2, and otherwise loads level1e. For
    /// example, with no Hard flags but level3 set, it loads "level3". In a level scene it just
    /// toggles pause.
    /// </summary>
    public void ResumeGame()
    {
        if (Application.loadedLevel == 0)
        {

            if (PlayerPrefs.GetInt("level3h") == 1)
            {
                levelSelected = 3;
                difficultySelected = 3;
                LoadLevelDiff();
                return;
            }

            if (PlayerPrefs.GetInt("level2h") == 1)
            {
                levelSelected = 2;
                difficultySelected = 3;
                LoadLevelDiff();
                return;
            }
            if (PlayerPrefs.GetInt("level1h") == 1)
            {
                levelSelected = 1;
                difficultySelected = 3;
                LoadLevelDiff();
                return;
            }

            if (PlayerPrefs.GetInt("level3") == 1)
            {
                levelSelected = 3;
                difficultySelected = 2;
                LoadLevelDiff();
                return;
            }

            if (PlayerPrefs.GetInt("level2") == 1)
            {
                levelSelected = 2;
                difficultySelected = 2;
                LoadLevelDiff();
                return;
            }


            if (PlayerPrefs.GetInt("level3e") == 1)
            {
                levelSelected = 3;
                difficultySelected = 1;
                LoadLevelDiff();
                return;
            }
            if (PlayerPrefs.GetInt("level2e") == 1)
            {
                levelSelected = 2;
                difficultySelected = 1;
                LoadLevelDiff();
                return;
            }

            levelSelected = 1;
            difficultySelected = 1;
            LoadLevelDiff();
        }
        else
        {
            
            PauseToggle();
        }
    }

    /// <summary>
    /// Pause and time scale are reset first because FadeIN steps by Time.deltaTime, which stays 0
    /// under timeScale 0 and would stall the fade.
    /// </summary>
    public void StartFadeIN()
    {
        paused = false;
        Time.timeScale = 1;
        StartCoroutine("FadeIN");
    }

    /// <summary>
    /// Fades the panel from opaque to clear while gameState is "Fade". The alpha drops by
    /// deltaTime/2 each frame, so the fade takes about 2 seconds. The panel is then disabled so it
    /// stops drawing over the scene.
    /// </summary>
    IEnumerator FadeIN()
    {
        gameState = "Fade";
        faderPanel = GameObject.Find("FaderPanel").GetComponent<Image>();
        faderPanel.enabled = true;
        float alpha = 1.0f;
        Color c = faderPanel.color;
        c.a = 0.5f;
        faderPanel.color = c;
        while (alpha > 0)
        {
            alpha -= Time.deltaTime / 2;
            c = faderPanel.color;
            c.a = alpha;
            faderPanel.color = c;
            yield return 0;
        }
        faderPanel.enabled = false;
        gameState = "Playing";
    }
    /// <summary>
    /// Raises the panel alpha from 0 to 1 over about 2 seconds of scaled time, then sets gameState
    /// back to "Playing". It does not enable the panel.
    /// </summary>
    IEnumerator FadeOUT()
    {
        gameState = "Fade";
        faderPanel = GameObject.Find("FaderPanel").GetComponent<Image>();
        float alpha = 0.0f;
        while (alpha < 1.0f)
        {
            alpha += Time.deltaTime / 2;
            Color c = faderPanel.color;
            c.a = alpha;
            faderPanel.color = c;
            yield return 0;
        }
        gameState = "Playing";
    }

    /// <summary>
    /// Sends a tag through DBPlayer's PosliData2 before quitting.
    /// </summary>
    public void AppOver()
    {
        DBPlayerScript.PosliData2("exit");
        Application.Quit();
    }

    /// <summary>
    /// Sends the "rate" tag, then opens the app's store page.
    /// </summary>
    public void RateThisGame()
    {
        DBPlayerScript.PosliData2("rate");
        Application.OpenURL("market://details?id=com.garrorix.dungeonball");
   
    }


    /// <summary>
    /// Sends the "update" tag, then opens the same store page.
    /// </summary>
    public void UpdateThisGame()
    {
        DBPlayerScript.PosliData2("update");
        Application.OpenURL("market://details?id=com.garrorix.dungeonball");
       

    }
    /// <summary>
    /// Freezes play and shows the summary. Times come from Time.timeSinceLevelLoad; for example
    /// 125.6 s gives actLvlTime 126, actLvlTimeGoogle 125600 and a displayed "2:05".
    /// </summary>
    public void LevelCompleted()
    {
        pausecanvas.SetActive(false);
        control1canvas.SetActive(false);
        control2canvas.SetActive(false);
        control3canvas.SetActive(false);
        control4canvas.SetActive(false);
        levelCompletedCanvas.SetActive(true);
        paused = true;
        Time.timeScale = 0;
        actLvlTime = Mathf.RoundToInt(Time.timeSinceLevelLoad);
		actLvlTimeGoogle =Mathf.RoundToInt(Time.timeSinceLevelLoad*1000.0f);
        string levelDuration = string.Format("{0:0}:{1:00}", Mathf.Floor(Time.timeSinceLevelLoad / 60), Mathf.Floor(Time.timeSinceLevelLoad % 60));
		
		
		
		//PRECTU CAS NA 3 HVEZDIKY/////////////
	
		LevelCompletedProcessAchievments();
		
		
        // The later checks override the earlier ones. For level1, 330 s gives 1 star, 320 or 250
        // gives 2, and 200 gives 3. Only the four Normal scenes have thresholds here; other scenes
        // keep the value actLvlStars already held.
        if (Application.loadedLevelName == "level1")
        {

            if (actLvlTime > 320)
            {
                actLvlStars = 1;
            }
            if (actLvlTime < 321)
            {
                actLvlStars = 2;
            }
            if (actLvlTime < 240)
            {
                actLvlStars = 3;
            }

        }

        if (Application.loadedLevelName == "level2")
        {

            if (actLvlTime > 420)
            {
                actLvlStars = 1;
            }
            if (actLvlTime < 421)
            {
                actLvlStars = 2;
            }
            if (actLvlTime < 330)
            {
                actLvlStars = 3;
            }

        }

        if (Application.loadedLevelName == "level3")
        {

            if (actLvlTime > 330)
            {
                actLvlStars = 1;
            }
            if (actLvlTime < 331)
            {
                actLvlStars = 2;
            }
            if (actLvlTime < 270)
            {
                actLvlStars = 3;
            }

        }

        if (Application.loadedLevelName == "level4")
        {

            if (actLvlTime > 430)
            {
                actLvlStars = 1;
            }
            if (actLvlTime < 431)
            {
                actLvlStars = 2;
            }
            if (actLvlTime < 300)
            {
                actLvlStars = 3;
            }

        }
        

        // Turns the star count into the asterisk string shown in the summary.
        if (actLvlStars == 3)
        {
            actLvlStarsStr = "***";
        }
        if (actLvlStars == 2)
        {
            actLvlStarsStr = "**";
        }
        if (actLvlStars == 1)
        {
            actLvlStarsStr = "*";
        }

        /////ULOZ LEVEL TIME PLAYER PREFS////////////////////////////


        if (PlayerPrefs.HasKey(Application.loadedLevelName + "time"))
        {
            // Best time is the lowest, so a stored time is replaced only by a faster run.
            if (PlayerPrefs.GetInt(Application.loadedLevelName + "time") > actLvlTime)
            {
                PlayerPrefs.SetInt(Application.loadedLevelName + "time", actLvlTime);
            }
        }
        else
        {
            PlayerPrefs.SetInt(Application.loadedLevelName + "time", actLvlTime);
        }

        ////ULOZ STARS PLAYER PREFS///////////////////////
        if (PlayerPrefs.HasKey(Application.loadedLevelName + "stars"))
        {
            // Stars and score keep the highest value; a missing key takes the first result.
            if (PlayerPrefs.GetInt(Application.loadedLevelName + "stars") < actLvlStars)
            {
                PlayerPrefs.SetInt(Application.loadedLevelName + "stars", actLvlStars);
            }
        }
        else
        {
            PlayerPrefs.SetInt(Application.loadedLevelName + "stars", actLvlStars);
        }

        ////ULOZ SCORE PLAYER PREFS///////////////////////
        if (PlayerPrefs.HasKey(Application.loadedLevelName + "score"))
        {
            if (PlayerPrefs.GetInt(Application.loadedLevelName + "score") < score)
            {
                PlayerPrefs.SetInt(Application.loadedLevelName + "score", score);
            }
        }
        else
        {
            PlayerPrefs.SetInt(Application.loadedLevelName + "score", score);
        }

        // The default next scene is the menu; only Easy levels 1 to 3 chain on to the next Easy
        // level.
        nxtLvltoLoad = "level0";
        /////ODEMKNI DALSI LEVEL PLAYER PREFS///////////////////////
        if (Application.loadedLevelName == "level1e")
        {
            // Finishing an Easy level unlocks the next Easy level and the Normal level of the same
            // number. For example, level2e unlocks level3e and level2, and then loads level3e.
            PlayerPrefs.SetInt("level1e", 1);
            PlayerPrefs.SetInt("level2e", 1);
			nxtLvltoLoad = "level2e";
            PlayerPrefs.SetInt("level1", 1);
            levelUnlocked = "Level 1 - Normal";
        }
        if (Application.loadedLevelName == "level2e")
        {
            PlayerPrefs.SetInt("level2e", 1);
            PlayerPrefs.SetInt("level3e", 1);
			nxtLvltoLoad = "level3e";
            PlayerPrefs.SetInt("level2", 1);
            levelUnlocked = "Level 2 - Normal";
        }
        if (Application.loadedLevelName == "level3e")
        {
            PlayerPrefs.SetInt("level3e", 1);
            PlayerPrefs.SetInt("level4e", 1);
			nxtLvltoLoad = "level4e";
            PlayerPrefs.SetInt("level3", 1);
            levelUnlocked = "Level 3 - Normal";
        }
        if (Application.loadedLevelName == "level4e")
        {
            PlayerPrefs.SetInt("level4e", 1);
            PlayerPrefs.SetInt("level5e", 1);
			nxtLvltoLoad = "level0";
            PlayerPrefs.SetInt("level4", 1);
            levelUnlocked = "Level 4 - Normal";
        }


        // Finishing a Normal level unlocks Hard for that level and returns to the menu.
        if (Application.loadedLevelName == "level1")
        {
            PlayerPrefs.SetInt("level1h", 1);
			nxtLvltoLoad = "level0";
            levelUnlocked = "Level 1 - Hard";
        }
        if (Application.loadedLevelName == "level2")
        {
            PlayerPrefs.SetInt("level2h", 1);
			nxtLvltoLoad = "level0";
            levelUnlocked = "Level 2 - Hard";
        }
        if (Application.loadedLevelName == "level3")
        {
            PlayerPrefs.SetInt("level3h", 1);
			nxtLvltoLoad = "level0";
            levelUnlocked = "Level 3 - Hard";
        }
        if (Application.loadedLevelName == "level4")
        {
            PlayerPrefs.SetInt("level4h", 1);
			nxtLvltoLoad = "level0";
            levelUnlocked = "Level 4 - Hard";
        }


        // Finishing a Hard level unlocks Insane for that level.
        if (Application.loadedLevelName == "level1h")
        {
            PlayerPrefs.SetInt("level1i", 1);
			nxtLvltoLoad = "level0";
            levelUnlocked = "Level 1 - Insane";
        }
        if (Application.loadedLevelName == "level2h")
        {
            PlayerPrefs.SetInt("level2i", 1);
			nxtLvltoLoad = "level0";
            levelUnlocked = "Level 2 - Insane";
        }
        if (Application.loadedLevelName == "level3h")
        {
            PlayerPrefs.SetInt("level3i", 1);
			nxtLvltoLoad = "level0";
            levelUnlocked = "Level 3 - Insane";
        }
        if (Application.loadedLevelName == "level4h")
        {
            PlayerPrefs.SetInt("level4i", 1);
			nxtLvltoLoad = "level0";
            levelUnlocked = "Level 4 - Insane";
        }
		
		// A single Save after all the result and unlock writes.
		PlayerPrefs.Save();


        ////ZOBRAZ VYTAH////////
        levelCompletedText.text = "Total Time: " + levelDuration + "\n\n" + actLvlStarsStr + "\n" + levelUnlocked + " UNLOCKED";
    }
    /// <summary>
    /// When the user is not signed in, it signs in first. Success stores google = 1, so later Awake
    /// calls sign in automatically, and then shows the UI; on failure nothing is shown.
    /// </summary>
    public void ShowAchievments()
    {

		print("show achiov");

			if (Social.localUser.authenticated)
			{
				// show achievements UI
				Social.ShowAchievementsUI();
			}
			else
			{
				Social.localUser.Authenticate((bool success) => {
				if (success)
				{
				PlayerPrefs.SetInt ("google",1);
				Social.ShowAchievementsUI();
				
				}
				});
				
			}
	
	}
    /// <summary>
    /// Same sign-in flow as ShowAchievments. The leaderboard ID is empty until a level in this
    /// scene has been completed.
    /// </summary>
    public void ShowLeaderboard()
    {
		    print("show leader");
			if (Social.localUser.authenticated)
			{
				// show leaderboard UI
				(Social.Active as GooglePlayGames.PlayGamesPlatform).ShowLeaderboardUI(leaderboard);
			}
			else
			{
				Social.localUser.Authenticate((bool success) => {
				if (success)
				{
				PlayerPrefs.SetInt ("google",1);
				(Social.Active as GooglePlayGames.PlayGamesPlatform).ShowLeaderboardUI(leaderboard);
				
				}
				});		
			}
	}
	
	/// <summary>
	/// The callback ignores the result, so the google flag is not changed here.
	/// </summary>
	public void GoogleLogin()
	{
	if (Social.localUser.authenticated)
			{
			return;
			}
	
	Social.localUser.Authenticate((bool success) => {
				if (success)
				{
				
				
					
				
				
				}
				});
	
	}

	public void ShowLevelsMenu()
    {
        levelcanvas.SetActive(true);
    }
    /// <summary>
    /// Maps the current scene name to its label; any other scene, such as the menu, gets an empty
    /// string.
    /// </summary>
    public void SetIngameLevelText()
    {
        string levelText = string.Empty;
        if (Application.loadedLevelName == "level1e")
        {
            levelText = "Level 1 - difficulty (easy)";
        }
        if (Application.loadedLevelName == "level1")
        {
            levelText = "Level 1 - difficulty (normal)";
        }
        if (Application.loadedLevelName == "level1h")
        {
            levelText = "Level 1 - difficulty (hard)";
        }
        if (Application.loadedLevelName == "level1i")
        {
            levelText = "Level 1 - difficulty (insane)";
        }


        if (Application.loadedLevelName == "level2e")
        {
            levelText = "Level 2 - difficulty (easy)";
        }
        if (Application.loadedLevelName == "level2")
        {
            levelText = "Level 2 - difficulty (normal)";
        }
        if (Application.loadedLevelName == "level2h")
        {
            levelText = "Level 2 - difficulty (hard)";
        }
        if (Application.loadedLevelName == "level2i")
        {
            levelText = "Level 2 - difficulty (insane)";
        }


        if (Application.loadedLevelName == "level3e")
        {
            levelText = "Level 3 - difficulty (easy)";
        }
        if (Application.loadedLevelName == "level3")
        {
            levelText = "Level 3 - difficulty (normal)";
        }
        if (Application.loadedLevelName == "level3h")
        {
            levelText = "Level 3 - difficulty (hard)";
        }
        if (Application.loadedLevelName == "level3i")
        {
            levelText = "Level 3 - difficulty (insane)";
        }


        if (Application.loadedLevelName == "level4e")
        {
            levelText = "Level 4 - difficulty (easy)";
        }
        if (Application.loadedLevelName == "level4")
        {
            levelText = "Level 4 - difficulty (normal)";
        }
        if (Application.loadedLevelName == "level4h")
        {
            levelText = "Level 4 - difficulty (hard)";
        }
        if (Application.loadedLevelName == "level4i")
        {
            levelText = "Level 4 - difficulty (insane)";
        }
        ingameleveltext.text = levelText;

    }
    public void SetDeviceIDandDefaultPlayerPrefs()
    {
        // Missing keys read as 0 for DBA, while activeShopBall falls back to its inspector value.
        DBA = PlayerPrefs.GetInt("DBA");
        activeShopBall = PlayerPrefs.GetInt ("activeshopball", activeShopBall);
        if (!PlayerPrefs.HasKey("deviceID"))
        {
            // The device ID is created once and persisted: 8 characters drawn from these 62.
            // Random.Range excludes its upper bound, so indices run from 0 to 61.
            String _allowedChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            deviceID = "";
            for (int i = 0; i < 8; i++)
            {
                deviceID += _allowedChars[UnityEngine.Random.Range(0,_allowedChars.Length)];
            }
            
            print("DEVICE ID: " + deviceID);
            PlayerPrefs.SetString("deviceID", deviceID);
            PlayerPrefs.Save();
    }
        // Read back from storage so both branches leave the same persisted ID.
        deviceID=PlayerPrefs.GetString("deviceID");
        // A fresh install starts on control mode 4.
        if (!PlayerPrefs.HasKey("controlType"))
        {
            PlayerPrefs.SetInt("controlType",4 );
            PlayerPrefs.Save();
            controlType = 4;
        }
        else
        {
            controlType = PlayerPrefs.GetInt("controlType");
        }

        // Seeds the Easy level 1 unlock, so LoadLevelDiff and ResumeGame's fallback can load
        // level1e on a first run.
        if (!PlayerPrefs.HasKey("level1e"))
        {
            PlayerPrefs.SetInt("level1e", 1);
            PlayerPrefs.Save();

        }

		
		if (PlayerPrefs.HasKey("latestGameBuild"))
        {
            latestGameBuild = PlayerPrefs.GetInt("latestGameBuild");
        }
		
		  // CleanPlayerPrefs has already created this key during Awake, so the gem label is filled
		  // on every start.
		  if (PlayerPrefs.HasKey("totalGems"))
        { 
            totalGems = PlayerPrefs.GetInt("totalGems");
			gemText.text = "" + totalGems;
        }

    }
	 /// <summary>
	 /// Persists the ad-removal flag at once, updates the field and sends the "RmvAdsOk" tag.
	 /// </summary>
	 public void RemoveAdsPurchaseCompleted()
    {
	
	 PlayerPrefs.SetInt ("DBA",1 );
     PlayerPrefs.Save();
	 DBA = 1;
	 DBPlayerScript.PosliData2("RmvAdsOk");
	}
    /// <summary>
    /// Creates totalGems at 0 on a first run.
    /// </summary>
    public void CleanPlayerPrefs()
    {
        if (!PlayerPrefs.HasKey("totalGems"))
        {
            PlayerPrefs.SetInt("totalGems", 0);
            PlayerPrefs.Save();
        }
       
    }

 
	 /// <summary>
	 /// The yield waits for the request to finish. TryParse leaves 0 for an empty or non-numeric
	 /// reply, so the &gt; 0 check keeps the previously stored build. The new value is saved for
	 /// the update check in the next Awake.
	 /// </summary>
	 public IEnumerator  GetWWWBuild(){		
		WWW www = new WWW ("http://builds.example/build.php");
		yield return  www;
		int latestGameBuildtemp;
		int.TryParse (www.text, out latestGameBuildtemp);
		print ("Latest Build: " + latestGameBuildtemp);
		if (latestGameBuildtemp>0) 
		{
			latestGameBuild = latestGameBuildtemp;
			PlayerPrefs.SetInt ("latestGameBuild",latestGameBuildtemp);
            PlayerPrefs.Save();
		}
	}
	/// <summary>
	/// Each gem is saved as soon as it is counted and shown on the label.
	/// </summary>
	public void AddGem()
    {
	totalGems++;
	print("updatuju gemm"+ totalGems);
	PlayerPrefs.SetInt("totalGems",totalGems );
	 PlayerPrefs.Save();
			gemText.text = "" + totalGems;
	}
    
	/// <summary>
	/// Stores the chosen index in the field and PlayerPrefs, then asks DBPlayer to apply the new
	/// ball.
	/// </summary>
	public void ChangeBallColor(int ballSelected)
    {
		activeShopBall = ballSelected;
        PlayerPrefs.SetInt("activeshopball", activeShopBall);
       
        DBPlayerScript.SetNewBall();
       
    }
	
	public void AmazonGameCircleLogIn()
    {
		
	}
	
	public void AmazonGameCirclePostLeaderBoard()
    {
		
	}
	
    /// <summary>
    /// Rebuilds the scene to ID maps and looks up the current scene name; a scene without an entry
    /// leaves the ID empty and skips that report. Nothing is sent unless the user is signed in. The
    /// score is sent only when the time in milliseconds is positive, and progress 100 marks the
    /// achievement complete. Both callbacks ignore the result.
    /// </summary>
    public void LevelCompletedProcessAchievments() 
    {
	android_achievments.Clear();
		android_achievments.Add("level1e","ACHIEVEMENT_ID_LEVEL1E");
		android_achievments.Add("level1","ACHIEVEMENT_ID_LEVEL1");
		android_achievments.Add("level1h","ACHIEVEMENT_ID_LEVEL1H");
		android_achievments.Add("level1i","ACHIEVEMENT_ID_LEVEL1I");
		android_achievments.Add("level2e","ACHIEVEMENT_ID_LEVEL2E");
		android_achievments.Add("level2","ACHIEVEMENT_ID_LEVEL2");
		android_achievments.Add("level2h","ACHIEVEMENT_ID_LEVEL2H");
		android_achievments.Add("level2i","ACHIEVEMENT_ID_LEVEL2I");
		android_achievments.Add("level3e","ACHIEVEMENT_ID_LEVEL3E");
		android_achievments.Add("level3","ACHIEVEMENT_ID_LEVEL3");
		android_achievments.Add("level3h","ACHIEVEMENT_ID_LEVEL3H");
		android_achievments.Add("level3i","ACHIEVEMENT_ID_LEVEL3I");
		android_achievments.Add("level4e","ACHIEVEMENT_ID_LEVEL4E");
		android_achievments.Add("level4","ACHIEVEMENT_ID_LEVEL4");
		android_achievments.Add("level4h","ACHIEVEMENT_ID_LEVEL4H");
		android_achievments.Add("level4i","ACHIEVEMENT_ID_LEVEL4I");

		android_leaderboards.Add("level1e","LEADERBOARD_ID_LEVEL1E");
		android_leaderboards.Add("level2e","LEADERBOARD_ID_LEVEL2E");
		android_leaderboards.Add("level3e","LEADERBOARD_ID_LEVEL3E");
		android_leaderboards.Add("level4e","LEADERBOARD_ID_LEVEL4E");
		android_leaderboards.Add("level1","LEADERBOARD_ID_LEVEL1");
		android_leaderboards.Add("level2","LEADERBOARD_ID_LEVEL2");
		android_leaderboards.Add("level3","LEADERBOARD_ID_LEVEL3");
		android_leaderboards.Add("level4","LEADERBOARD_ID_LEVEL4");
		android_leaderboards.Add("level1h","LEADERBOARD_ID_LEVEL1H");
		android_leaderboards.Add("level1i","LEADERBOARD_ID_LEVEL1I");
		
		achievement = "";
		leaderboard = "";
		if (android_achievments.ContainsKey(Application.loadedLevelName)) achievement = android_achievments[Application.loadedLevelName];
		if (android_leaderboards.ContainsKey(Application.loadedLevelName)) leaderboard = android_leaderboards[Application.loadedLevelName];
		
		if (Social.localUser.authenticated)
		{
		if (leaderboard != "" && actLvlTimeGoogle>0) {
		
				Social.ReportScore(actLvlTimeGoogle, leaderboard, (bool success) => {});
				}
		if (achievement != "") {
		
				Social.ReportProgress(achievement, 100, (bool success) => {});
				}
		
		}
	}
	
	/// <summary>
	/// The cast relies on Activate in Awake having made PlayGamesPlatform the active platform. The
	/// google flag in PlayerPrefs is left unchanged.
	/// </summary>
	public void GooglePlaySignOut()
	{
	(Social.Active as GooglePlayGames.PlayGamesPlatform).SignOut();
	}

}
