/*
 * Runs one level from the moment the scene loads until its result screen. Start launches
 * Initializ, which uses loadCar to spawn the level's targets and the chosen car at a spawn point
 * read from the TrollyManagement tables. Initializ then plays a countdown, enables the car, sets
 * up the HUD, and sets the timer and life in loadGameAssets. During play, CarGameplay reports
 * targets through enemyDown and crashes through collisioneffect, and UI buttons call the pause,
 * extra-life, extra-time and navigation methods. LeveComplete, Timeup and levelFailed each clear
 * the static GameStart, so only the first of them to run writes the score through saveScore.
 * Coins, score, current level and per-car progress are kept in PlayerPrefs.
 */
using UnityStandardAssets.Vehicles.Car;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Static, so CarGameplay can read it. It is also the flag that lets only one level-end method
    /// run per round.
    /// </summary>
    public static bool GameStart;
    /// <summary>
    /// Set from totalParking after the countdown. enemyDown lowers it by one for each target
    /// reached.
    /// </summary>
    public static int ParkingAreaLeft;    //Free space
    public static int levelDone;

    public enum TimeType { timeIncrease, timeDecrease }
    public TimeType timeType = TimeType.timeDecrease;

    [SerializeField]
    private Text PText;

    [SerializeField]
    private Text fps;

    // Text varables
    [SerializeField]
    private Text parking_txt;


    [SerializeField]
    private Text Coin_txt;

    [SerializeField]
    private Text Distance_Text;

    /// <summary>
    /// Panel indices as used here: 0 is the result and pause screen, 2 is the countdown, 1, 3 and 8
    /// together form the playing HUD, 6 is the extra-life offer and 7 is the extra-time offer.
    /// </summary>
    public GameObject[] UI;              //UI gameobject
    public GameObject[] Players;         //Player gameobject
    public GameObject[] tut;         //Player tutorial
    public GameObject[] levelProps;

    public Canvas MainCanvas;            //Main Canvas

    //Internal varables
    bool sceneLoaded;
    GameObject[] parkingArea;
    [HideInInspector]
    public GameObject PlayerVehicle;      //Name of playerCarObj on current level
    int totalParking = 0;                 //Parking space on current level
    [HideInInspector]
    public int CarNumber;                 //Car value on current level
    GameObject player;                    //Player
    [HideInInspector]
    public int life;                      //player life 
    int totalParked;                      //Current Parked in ParkingAreaLeft
    int levelname;
    /// <summary>
    /// Remembers which panel set is showing, so Escape, warning_cancel and getMoreLife can act on
    /// it.
    /// </summary>
    int lastUi;
    [HideInInspector]
    public int currentlevel;                    //Current level Loaded
    int totalCoin;
    int levelscore;
    int[] tempObj;
    int randomNumber;
    int parkingAreaAdded;
    int nextValue;
   
    int[] playerPostion = new int[] { 0, 21, 3,8,9,4,1,14,13,16,17,8,15,11,15, 16,17,13,12,1};
    int[] oldValue = new int[0];
    [HideInInspector]
    public Vector3 newPostion;
    [HideInInspector]
    public Vector3 newRotaion;
    bool playerPlaced ;
    private soundControll soundhandler;
    [HideInInspector]
    public GameObject lastPostionObject; 

    //trainTrackAssets
    public GameObject _EnemyPosition;
    public GameObject[] Enemy_;

    private TrollyManagement trollyData;

    //cargameplay
    GameObject carload;

    public bl_MiniMap miniMap;
    public GameObject MiniMap;
    public GameObject miniMapButton;

    AD Ad;

    void Start()
    {
        Ad = GetComponent<AD>();

        GameStart = false; //starting position
        // Time.timeScale carries over between scene loads, and Pause and the purchase panels set
        // it to 0, so it is reset here.
        Time.timeScale = 1;
        sceneLoaded = false;
        levelDone = 0;
        StartCoroutine(Initializ());

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        soundhandler = transform.GetComponent<soundControll>();
        soundhandler.sound_();
    }


    void Update()
    {
        // Escape toggles the pause screen, but only after Initializ finishes, while the round
        // runs, and not while lastUi is 11 or 12.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (sceneLoaded)
            {
                if (GameStart)
                {
                    if (lastUi == 11 || lastUi == 12)
                    {
                        return;
                    }
                    RandomAd.AdLoaded = false;
                    if (!UI[0].activeSelf)
                    {
                        Pause();
                    }
                    else
                    {
                        Time.timeScale = 1;
                        Resume();
                    }
                }
            }
        }
    }

    /// <summary>
    /// loadCar must run first, because everything after it uses PlayerVehicle and currentlevel.
    /// </summary>
    IEnumerator Initializ()
    {
        trollyData = GetComponent<TrollyManagement>();
        loadCar();

        tempObj = new int[] { 2 };
        SetActiveItem(tempObj);
        lastUi = 2;
        yield return new WaitForSeconds(0.1f);

        PlayerVehicle.GetComponent<CarController>().enabled = true;
        PlayerVehicle.GetComponent<CarAudio>().enabled = true;
        PlayerVehicle.GetComponent<CarUserControl>().enabled = true;
        AudioListener.volume = PlayerPrefs.GetFloat("VolumeLevel");
        transform.GetComponent<AudioSource>().enabled = true;
        yield return new WaitForSeconds(1f);

        // Counts how many times the tutorial has been closed. hideTutorial increases it.
        int uicheck = PlayerPrefs.GetInt("UIcheck");
        ParkingAreaLeft = totalParking;

        // The countdown label shows 2, then 1, then GO!, one second apart, before the round
        // begins.
        UI[2].transform.GetChild(0).GetComponent<Text>().text = (2 + "");
        yield return new WaitForSeconds(1f);
        UI[2].transform.GetChild(0).GetComponent<Text>().text = (1 + "");
        yield return new WaitForSeconds(1f);
        UI[2].transform.GetChild(0).GetComponent<Text>().text = ("GO!");
        yield return new WaitForSeconds(1f);

        GameStart = true;

        miniMap.enabled = true;

        // The tutorial shows on level 1 while UIcheck is 5 or less, so a player starting from 0
        // sees it six times.
        if (currentlevel == 1 && uicheck <= 5)
        {
            tempObj = new int[] { 1, 3, 5, 8 };
            SetActiveItem(tempObj);
            tutorial();
            lastUi = 3;
        }
        else
        {
            tempObj = new int[] { 1, 3, 8 };
            SetActiveItem(tempObj);
            lastUi = 8;
        }
        loadGameAssets();
        updateStatus();

        GetComponent<Mcontroll>().controlActiceStat(true);

        // The car stays kinematic until this point, so it cannot move during the countdown.
        // saveScore freezes it again at the end of the round.
        PlayerVehicle.GetComponent<Rigidbody>().isKinematic = false;
        sceneLoaded = true;
        Ad.RequestInterstitial();
    }

    public void updateStatus()
    {
        // Returns without doing anything while the HUD is hidden, for example on result screens.
        if (!UI[1].activeSelf)
            return;

        // Shows the stored coins plus the session reward that saveScore adds to totalCoin.
        Coin_txt.text = (PlayerPrefs.GetInt("Coin") + totalCoin) + "";

        life = Mathf.Clamp(life, 0, 100);

        PText.text = "" + life + " %";
        parking_txt.text = "P : " + ParkingAreaLeft;
        Distance_Text.text = "LEVEL : " + currentlevel;

        healthSlider.GetComponent<Slider>().value = life;
    }

    public void tutorial()  //Show tutorial of joystick or tilt
    {
        int controllInt = PlayerPrefs.GetInt("Controller");
        if (currentlevel > 1)
            return;
        // A Controller setting of 0 shows tut[1], and any other value shows tut[0].
        if (controllInt == 0)
        {
            tut[1].SetActive(true);
            tut[0].SetActive(false);
        }
        else
        {
            tut[1].SetActive(false);
            tut[0].SetActive(true);
        }
    }

    public void hideTutorial()
    {
        Debug.Log("hideTut");
        PlayerPrefs.SetInt("UIcheck", PlayerPrefs.GetInt("UIcheck") + 1);

        tempObj = new int[] { 1, 3, 8 };
        SetActiveItem(tempObj);
        lastUi = 8;
    }
     public GameObject healthSlider;
    public GameObject coinAnimation;
    public void coinCollect(int coinC)
    {
        // A loss is ignored when the stored balance is already 0 or below. Otherwise the result is
        // clamped to 0–500000, so 10 coins minus 20 gives 0.
        if (coinC < 0 && PlayerPrefs.GetInt("Coin") <= 0)
        {
            Debug.Log("Can't update Coin");
        }
        else
        {
            int tempCoin = Mathf.Clamp(PlayerPrefs.GetInt("Coin") + coinC, 0, 500000);
            PlayerPrefs.SetInt("Coin", tempCoin);
            GameObject coin = Instantiate(coinAnimation);
            coin.transform.SetParent(MainCanvas.transform, false);
            // Positive amounts play sound 0 with a "+" label, while zero and losses play sound 1.
            if (coinC > 0)
            {
                coin.GetComponent<delete>().coinSound(0);
                coin.transform.GetChild(1).GetComponent<Text>().text = "+ " + coinC;
            }
            else
            {
                coin.GetComponent<delete>().coinSound(1);
                coin.transform.GetChild(1).GetComponent<Text>().text = " " + coinC;
            }
        }
        updateStatus();
    }

    public void hideMiniMap()
    {
        if (MiniMap.activeSelf)
        {
            MiniMap.SetActive(false);
            miniMapButton.transform.GetChild(0).GetComponent<Text>().text = "+";
        }
        else
        {
            MiniMap.SetActive(true);
            miniMapButton.transform.GetChild(0).GetComponent<Text>().text = "-";
        }
    }

    public void resetPostion()
    {
        // An x of 0 is taken to mean no free-roam position was saved, so the car goes back to the
        // level's spawn point.
        if(newPostion.x == 0)
        {
            PlayerVehicle.transform.rotation = _EnemyPosition.transform.GetChild(trollyData.propsPosition[trollyData.levelToLoad[currentlevel - 1] - 1][0]).transform.rotation;
            PlayerVehicle.transform.position = _EnemyPosition.transform.GetChild(trollyData.propsPosition[trollyData.levelToLoad[currentlevel - 1] - 1][0]).transform.position;

        }
        else  //FREE roam position
        {
            PlayerVehicle.transform.eulerAngles = newRotaion;
            PlayerVehicle.transform.position = newPostion;
        }
        // Velocity is cleared so the car does not keep its old speed after being moved.
        PlayerVehicle.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
    }

    public void loadCar()
    {
        CarNumber = PlayerPrefs.GetInt("car");
        // levelname is the next unplayed level for this car, its stored completed count plus one.
        // Car numbers other than 1–3 use LevelCompleted.
        if (CarNumber == 1)
        {
            levelname = PlayerPrefs.GetInt("Car1Level") + 1;

        }
        else if (CarNumber == 2)
        {
            levelname = PlayerPrefs.GetInt("Car2Level") + 1;
            Debug.Log(levelname + " levelname");

        }
        else if (CarNumber == 3)
        {

            levelname = PlayerPrefs.GetInt("Car3Level") + 1;
            Debug.Log(levelname + " levelname");

        }
        else
        {
            levelname = PlayerPrefs.GetInt("LevelCompleted") + 1;

        }

        Debug.Log(currentlevel + " currentlevel");

        currentlevel = PlayerPrefs.GetInt("CurrentLevel");
        // An unset CurrentLevel reads as 0 and is stored as level 1.
        if (currentlevel == 0)
        {
            currentlevel = 1;
            PlayerPrefs.SetInt("CurrentLevel", currentlevel);
        }
        if (Application.loadedLevelName != "FreeRun")
        {
            // levelToLoad maps the 1-based level to a 1-based layout. That layout's first
            // propsPosition entry picks the props prefab here and the spawn marker below. For
            // example, level 3 with levelToLoad[2] = 5 uses propsPosition[4][0]. Each child of the
            // props object counts as one target.
            GameObject props = Instantiate(levelProps[trollyData.propsPosition[trollyData.levelToLoad[currentlevel-1]-1][0]]);
            totalParking = props.transform.childCount;
        }

        // Players is indexed from CarNumber - 1, so the stored car number must be at least 1.
        PlayerVehicle = Instantiate(Players[CarNumber - 1], transform.position, transform.rotation);
        // This object becomes a child of the car, so it moves with it.
        transform.parent = PlayerVehicle.transform;    //makes player gamecamparent of the car
        PlayerPrefs.SetString("carName", PlayerVehicle.name);

        GameStart = true;
        // The spawn markers stay in the scene as positions only, so their renderers are turned
        // off.
        for (int i = 0; i < _EnemyPosition.transform.childCount; i++)
            _EnemyPosition.transform.GetChild(i).GetComponent<Renderer>().enabled = false;

        PlayerVehicle.transform.rotation = _EnemyPosition.transform.GetChild(trollyData.propsPosition[trollyData.levelToLoad[currentlevel - 1] - 1][0]).transform.rotation;
        PlayerVehicle.transform.position = _EnemyPosition.transform.GetChild(trollyData.propsPosition[trollyData.levelToLoad[currentlevel - 1] - 1][0]).transform.position;


        PlayerVehicle.GetComponent<CarGameplay>()._fadeObjectInOut(true);
    }

    public void loadGameAssets()
    {

        timer.currentLevel = currentlevel;

        // Time is the level time plus the extra time for this car and layout, plus 2. For example,
        // 60 + 10 + 2 gives 72 seconds when counting down. When counting up, the timer starts at
        // 0.
        float totalTime = trollyData.levelTimer[CarNumber - 1,trollyData.levelToLoad[currentlevel - 1] - 1] + trollyData.extraTime[CarNumber - 1, trollyData.levelToLoad[currentlevel - 1] - 1] + 2;
        if (timeType == TimeType.timeDecrease)
        {
            timer.timeLeft = (int)totalTime;
        }
        else
        {
            timer.timeLeft = 0;
        }

        life = 100;


        updateStatus();

    }

    // UI Ui manager
    //UI pised  Warning UI buttons
    public void warning_cancel()
    {
        Time.timeScale = 1;
        RandomAd.AdLoaded = false;
        // lastUi 8 stands for the full HUD set, and any other value restores that single panel.
        if (lastUi == 8)
        {
            tempObj = new int[] { 1, 3, 8 };
            SetActiveItem(tempObj);
        }
        else
        {
            tempObj = new int[] { lastUi };
            SetActiveItem(tempObj);
        }
    }

    //UI preloader Quit Button
  public  void Quit_app()
    {
        Time.timeScale = 1;
        Application.LoadLevel("LevelSelection");
    }

    //Hit Parking 
    public void enemyDown()
    {
        ParkingAreaLeft--;
        totalParked++;
        // Each target gives 100 coins. The last one starts LeveComplete two seconds later, and the
        // string passed to Invoke must match that method's name.
        if (ParkingAreaLeft<=0)
        {
            coinCollect(100);
            Invoke("LeveComplete", 2f);
        }
        else
        {
            coinCollect(100);
            tempObj = new int[] { 1, 3, 8 };
            SetActiveItem(tempObj);
            
        }

    }

    public IEnumerator collisioneffect(float _life)
    {
        // When carControlMode is on, damage is truncated and clamped, so a 75-point hit takes life
        // from 100 to 25. At 0 life, a player with at least 100 coins gets the extra-life offer
        // with time frozen, and any other player fails the level.
        if (GetComponent<Mcontroll>().carControlMode)
        {
            life = Mathf.Clamp(life - (int)_life, 0, 100);

            updateStatus();
            if (life <= 0 && PlayerPrefs.GetInt("Coin") >= 100)
            {
                tempObj = new int[] { 6 };
                SetActiveItem(tempObj);
                lastUi = 6;
                Time.timeScale = 0;
            }
            else if (life <= 0)
            {
                levelFailed();
            }
        }
        // WaitForSeconds follows Time.timeScale, so this wait pauses while the offer panel has
        // frozen time. After it, any counted hit with carControlMode off fails the level.
        yield return new WaitForSeconds(0.5f);
        if (!GetComponent<Mcontroll>().carControlMode)
        {
            levelFailed();
        }  
    }

    public void getMoreLife()
    {
        // Ignored once the round is over or after the level has failed (lastUi 1).
        if (!GameStart || lastUi == 1)
        {
            return;
        }
        if (timeType == TimeType.timeDecrease)
        {
            LoadVideo(0);
        }
        else {
            // updateStatus clamps life, so adding 50 never takes it past 100.
            life += 50;
            tempObj = new int[] { 1, 3, 8 };
            SetActiveItem(tempObj);
            lastUi = 5;
            Time.timeScale = 1;
            updateStatus();
        }       
    }

    public void LoadVideo(int i=0)
    {
        Debug.Log("Watch video");
        StartCoroutine(videoWatchComplete(i));
        Debug.Log(i);
    }

    //watching video
    //watching complete
    //0  for life
    //1 for time
    IEnumerator videoWatchComplete(int i = 0)
    {
        Debug.Log("videoWatchComplete " + i);
        if (i == 0)
        {
            life += 50;
            tempObj = new int[] { 1, 3, 8 };
            SetActiveItem(tempObj);
            lastUi = 5;
            Time.timeScale = 1;
            int tempCoin = PlayerPrefs.GetInt("Coin");
            PlayerPrefs.SetInt("Coin", tempCoin - 100);
        }
        else
        {
            timer.timeLeft += 30;
            int tempCoin = PlayerPrefs.GetInt("Coin");
            PlayerPrefs.SetInt("Coin", tempCoin - 100);
            updateStatus();
            tempObj = new int[] { 1, 3, 8 };
            SetActiveItem(tempObj);
            lastUi = 5;
            Time.timeScale = 1;
        }
        yield return new WaitForSeconds(0.5f);
        updateStatus();
    }

    // UI pused  Did not want to buy more life 
    public void cancelMoreLife()
    {
        levelFailed();
    }

    //UI pused  buy more time
    public void getMoreTimePanel()
    {
        // The extra-time offer needs at least 100 coins. Without them, the round ends as a
        // time-up.
        if (PlayerPrefs.GetInt("Coin") >= 100)
        {
            tempObj = new int[] { 7 };
            SetActiveItem(tempObj);
            lastUi = 7;
            Time.timeScale = 0;
        }
        else
        {
            Timeup();
        }
    }


    public void getMoreTime()
    {

        if (!GameStart)
            return;
        if (timeType == TimeType.timeDecrease)
        {
            LoadVideo(1);
        }
        else
        {
            timer.timeLeft += 30;
            int tempCoin = PlayerPrefs.GetInt("Coin");
            PlayerPrefs.SetInt("Coin", tempCoin - 100);
            updateStatus();
            tempObj = new int[] { 1, 3, 8 };
            SetActiveItem(tempObj);
            lastUi = 5;
            Time.timeScale = 1;
        }
        
        
    }

    public void cancelMoreTime()
    {
        Timeup();
    }

    //UI Manager / SetActive act deact gameOBJ
    public void SetActiveItem(int[] obj)
    {
        // Hides every assigned panel and shows only the listed indices. Indices outside UI are
        // ignored.
        for (int i = 0; i < UI.Length; i++)
        {
            if (UI[i])
            {
                UI[i].SetActive(false);
            }
            for (int j = 0; j < obj.Length; j++)
            {
                if (obj[j] == i)
                {
                    UI[i].SetActive(true);
                }
            }
        }
    }

    // UI Manager / Pause Ui
    public void Pause()
    {
        
        // Shows an interstitial, freezes time, opens panel 0 in state 4 and turns off car
        // controls. Resume undoes this and requests the next interstitial.
        Ad.ShowInterstitial();
        RandomAd.AdLoaded = false;
        Debug.Log("Pause");
        Time.timeScale = 0;
        tempObj = new int[] { 0 };
        SetActiveItem(tempObj);
        lastUi = 0;
        UI[0].GetComponent<LevelState>().updateLevelState(4);
        soundhandler.muteSound();
        GetComponent<Mcontroll>().controlActiceStat(false);
    }
    public void Resume()
    {
        Time.timeScale = 1;
        tempObj = new int[] { 1, 3, 8 };
        SetActiveItem(tempObj);
        lastUi = 8;
        soundhandler.muteSound();
        GetComponent<Mcontroll>().controlActiceStat(true);
        Ad.RequestInterstitial();
    }

    public void Next()
    {

        // Stores the next level number and reloads this same scene. Start then reads it through
        // loadCar.
        PlayerPrefs.SetInt("CurrentLevel", currentlevel + 1);
        bl_SceneLoader loader = (bl_SceneLoader)FindObjectOfType(typeof(bl_SceneLoader));
        loader.LoadLevel(Application.loadedLevelName);
    }

    public void Retry()
    {
        bl_SceneLoader loader = (bl_SceneLoader)FindObjectOfType(typeof(bl_SceneLoader));
        loader.LoadLevel(Application.loadedLevelName);


    }

    public void Level()
    {
        Time.timeScale = 1;
        // UINumber tells the main menu which screen to open: 2 from here and 0 from Menu.
        PlayerPrefs.SetInt("UINumber", 2);
        bl_SceneLoader loader = (bl_SceneLoader)FindObjectOfType(typeof(bl_SceneLoader));
        loader.LoadLevel("MainMenu");
    }
    public void Menu()
    {
        Time.timeScale = 1;
        PlayerPrefs.SetInt("UINumber", 0);
        bl_SceneLoader loader = (bl_SceneLoader)FindObjectOfType(typeof(bl_SceneLoader));
        loader.LoadLevel("MainMenu");
    }

    
    public void LeveComplete()
    {
        GetComponent<Mcontroll>().controlActiceStat(false);

        // If targets are still left, the HUD is restored and nothing more happens.
        if (ParkingAreaLeft != 0 )
        {
            tempObj = new int[] { 1, 3 };
            SetActiveItem(tempObj);
        }
        
        if (ParkingAreaLeft != 0)
        {
            return;
        }

        if (GameStart == false)
        {
            return; //If multiple request for live come from same level complete add coint only one time
        }

        GameStart = false; //Stop timer
        PlayerVehicle.GetComponent<Rigidbody>().drag = 5;

        // Progress advances only when the player finishes their newest unlocked level below 20.
        // For example, with Car2Level at 4, finishing level 5 sets it to 5, while replaying level
        // 3 changes nothing.
        if (levelname == currentlevel && currentlevel < 20)
        {
            if (CarNumber == 1)
            {
                int car1Value = PlayerPrefs.GetInt("Car1Level");
                PlayerPrefs.SetInt("Car1Level", car1Value + 1);
            }
            else if (CarNumber == 2)
            {
                int car2Value = PlayerPrefs.GetInt("Car2Level");
                PlayerPrefs.SetInt("Car2Level", car2Value + 1);
            }
            else if (CarNumber == 3)
            {
                int car3Value = PlayerPrefs.GetInt("Car3Level");
                PlayerPrefs.SetInt("Car3Level", car3Value + 1);
            }
            else
            {
                int levelValue = PlayerPrefs.GetInt("LevelCompleted");
                PlayerPrefs.SetInt("LevelCompleted", levelValue + 1);
            }
        }

        // Level 20 shows result state 0 and other levels show state 1. Timeup uses state 3 and
        // levelFailed uses state 2.
        if (currentlevel == 20)
        {
            tempObj = new int[] { 0 };
            SetActiveItem(tempObj);
            lastUi = 0;
            UI[0].GetComponent<LevelState>().updateLevelState(0);
        }
        else
        {
            tempObj = new int[] { 0 };
            SetActiveItem(tempObj);
            lastUi = 0;
            UI[0].GetComponent<LevelState>().updateLevelState(1);
        }


        saveScore(1);
        Ad.ShowInterstitial();
    }

    public void Timeup()
    {
        if (GameStart == false)
        {
            return;
        }
        GameStart = false;
        tempObj = new int[] { 0 };

        lastUi = 3;
        UI[0].GetComponent<LevelState>().updateLevelState(3);

        SetActiveItem(tempObj);
        saveScore(2);
        Ad.ShowInterstitial();
    }

    public void levelFailed()
    {
        if (GameStart == false)
        {
            return;
        }
        GameStart = false;
        tempObj = new int[] { 0 };
        lastUi = 1;
        SetActiveItem(tempObj);
        UI[0].GetComponent<LevelState>().updateLevelState(2);
        saveScore(2);
        PlayerVehicle.GetComponent<Rigidbody>().drag = 5;
        Ad.ShowInterstitial();
    }

    //saving level score
    //timer time / carLife / parkedCar
    public void saveScore(int gameState)
    {
        //inial level State
        if (gameState == 1)
        {
            levelscore = (totalParked * 100) + (life * 10) + ((int)timer.timeLeft * 10);
            totalCoin = totalCoin + 200;


        }
        else if (gameState == 2)
        {
            levelscore = (totalParked * 100);
            totalCoin = totalCoin + 50;

        }



        int totalScore = PlayerPrefs.GetInt("TotalScore") + levelscore;
        // GameObject.Find returns only active objects, so "score_txt" must be on a panel that is
        // already showing.
        Text scoreText = GameObject.Find("score_txt").GetComponent<Text>();

        scoreText.text = "Score : " + levelscore;

        PlayerPrefs.SetInt("TotalScore", totalScore);

        int totalcoins = PlayerPrefs.GetInt("Coin") + totalCoin;

        PlayerPrefs.SetInt("Coin", totalcoins);

        PlayerVehicle.GetComponent<Rigidbody>().drag = 5;

        PlayerVehicle.GetComponent<Rigidbody>().isKinematic = true;

        StartCoroutine(showScore());
    }


    //showing score that is saved
    public IEnumerator showScore()
    {

        Text score = GameObject.Find("score_txt").GetComponent<Text>();
        score.text = "Score : " + levelscore;
        yield return new WaitForSeconds(1);
        score.text = "Time : " + (int)timer.timeLeft;
        yield return new WaitForSeconds(1);
        score.text = "Coin : " + totalCoin;
        yield return new WaitForSeconds(1);
        // Restarts itself, so the score, time and coin lines cycle every second for as long as
        // this object lives.
        StartCoroutine(showScore());
    }

    public void AD1()
    {
        // Opens one of eight store pages chosen by RandomAd.AdNumber from 0 to 7. Any other value
        // opens nothing.
        if(RandomAd.AdNumber ==0 )
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.cityhelicoptersimulatorgame");
        }

        if (RandomAd.AdNumber == 1)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightflypilotsimulator&hl=en");
        }

        if (RandomAd.AdNumber == 2)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightflysim");
        }

        if (RandomAd.AdNumber == 3)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightsimulator&hl=en");
        }

        if (RandomAd.AdNumber == 4)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.forageharvestersimulator");
        }

        if(RandomAd.AdNumber == 5)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.hillClimbdirttrucker");
        }

        if (RandomAd.AdNumber == 6)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.planeparkingsimulator");
        }

        if (RandomAd.AdNumber == 7)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.trainsimulatordrive");
        }
    }
}
