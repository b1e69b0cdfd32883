/*
 * Runs the UI for a scene where the player runs for distance. It shows and hides CanvasGroup
 * panels, switches cameras between the play view and the shop, buckles and daily screens, and
 * spawns the chosen character model. Start restores saved settings from PlayerPrefs and puts every
 * panel into its menu state. Update then reads the static GM flags each frame (gameActive,
 * gameOver, tempgameOver, thirst and the power-up flags) and mirrors them onto panels, timer bars
 * and end-of-run messages. The Button_Click_ methods are the UI entry points: they change panels
 * and GM statics together, and several save gems, highscore or game state to PlayerPrefs. The
 * restart and home buttons reload the scene, and gameStateKey carries across the reload whether
 * the new scene skips the menu.
 */
using AppAdvisory.SharingSystem;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using VacuumShaders.CurvedWorld;

/// <summary>
/// In this class a panel is shown or hidden by writing alpha, interactable and blocksRaycasts
/// together. A panel with only some of the three set is either invisible but still clickable, or
/// visible but dead to touches.
/// </summary>
public class canvasManager : MonoBehaviour {

    // CANVAS VARIABLES
    public CanvasGroup alwaysCanvas;
    /// <summary>
    /// Each of these panels is set by hand in Start and then rewritten by Update or the button
    /// handlers; Update rewrites several of them every frame, so a button's change can be undone on
    /// the next frame.
    /// </summary>
    public CanvasGroup mainmenuCanvas;
    public CanvasGroup ingameCanvas;
    public CanvasGroup gameoverCanvas;
    public CanvasGroup shopCanvas;
    public CanvasGroup tempgameoverCanvas;
    public CanvasGroup settingsCanvas;
    public CanvasGroup pauseCanvas;
    public CanvasGroup magnetCanvas;
    public CanvasGroup doubleCanvas;
    public CanvasGroup bucklesCanvas;
    public CanvasGroup thirstCanvas;
    public CanvasGroup dailyCanvas;

    // BUCKLES VARIABLES
    public GameObject bucklesObject;

    // SHOP VARIABLES
    public GameObject shopObject;

    // REWARD VARIABLES
    public GameObject rewardObject;

    // SHOPTIME & MUSIC VARIABLES
    public static bool shopTime;
    public Toggle musicToggle;

    // LETTERHEADER VARIABLES
    public GameObject mainLetterhead;
    public GameObject levelsLetterhead;

    // POWERUP IMAGES
    public float reviveWait;
    /// <summary>
    /// Length of the revive window in seconds. reviveWait counts up to it while reviveTimer's fill
    /// drains by deltaTime / reviveMaxWait each frame, so at 1.5 the bar loses one third every half
    /// second.
    /// </summary>
    public float reviveMaxWait = 1.5f;
    public Image reviveTimer;
    public Image magnetTimer;
    public Image doubleTimer;
    public Image helmetTimer;
    public Image thirstTimer;
    /// <summary>
    /// The two ends of the thirst bar colour; Update lerps from lowColor to highColor as thirst
    /// rises.
    /// </summary>
    public Color lowColor;
    public Color highColor;
    /// <summary>
    /// The timer roots are moved to x -80 and +80 when both power-ups run, and centred at 0 when
    /// only one does.
    /// </summary>
    public Transform magnetTimerObject;
    public Transform doubleTimerObject;


    // BUCKLES IMAGES
    public Image buckle1;
    public Image buckle2;
    public Image buckle3;
    public Sprite unlockedBuckle;

    // SITUATION TEXT
    public Text situationText;

    // TEXT VARIABLES
    public Text mainmenuhighscoreText;
    public Text gameoverhighscoreText;
    public Text gameoverscoreText;
    public Text ingamescoreText;
    public Text gemsText;
    public Text coinsText;
    public Text gemsShopText;
    public Text coinsShopText;
    public Text congratsText;
    public Text jumpedText;
    /// <summary>
    /// Set once the end-of-run message and buttons have been picked, so Update rolls them once per
    /// scene load instead of every frame; Start clears it.
    /// </summary>
    bool messageLocked;

    // FB Handler
    public Button fbLike;

    //rewarded key
    public Button rewardedVideo;


    // CAMERA VARIABLE
    public static bool startCamAnim;

    // OTHER VARIABLES
    public bool gamestateCheck;
    /// <summary>
    /// screenshotTaken prevents a second capture after game over. screenshotButton stops Update
    /// from opening the share button again every frame. Button_Click_ExtraLife clears only
    /// screenshotTaken.
    /// </summary>
    bool screenshotTaken;
    bool screenshotButton;

    //CAMERAS FOR FLIP
    public Camera mainCamera;
    public Camera characterSelectorCamera;
    public Camera blurCamera;
    public Camera overBucklesCamera;
    public Camera bucklesSelectorCamera;
    public Camera dailyCamera;

    //GM VARIABLES
    GM publicGM;
    /// <summary>
    /// Scene objects looked up in Start. The button handlers call publicGM and publicMusicManager,
    /// so they rely on Start having run first.
    /// </summary>
    gemManager publicGemManager;
    musicManager publicMusicManager;
    characterControls publicCharacterControls;

    //CHARACTERS
    public Transform character1;
    /// <summary>
    /// Character prefabs picked by the CharacterKey values 1 to 8. Start and
    /// Button_Click_SHOPbacktoMenu both use the same chain of checks to turn the stored number into
    /// one prefab.
    /// </summary>
    public Transform character2;
    public Transform character3;
    public Transform character4;
    public Transform character5;
    public Transform character6;
    public Transform character7;
    public Transform character8;
    /// <summary>
    /// Every SkinnedMeshRenderer under characters, gathered in Start. They are switched on together
    /// to show the lineup in the shop and switched off again on leaving it.
    /// </summary>
    public Component[] skinMeshes;
    public GameObject characters;



    /// <summary>
    /// Asks for 60 frames per second. The timer bars in Update drain by deltaTime, so they last the
    /// same real time at any frame rate.
    /// </summary>
    void Awake() {
        Application.targetFrameRate = 60;

    }


    /// <summary>
    /// Runs once per scene load. It must finish before any button is used, because it fills the
    /// manager references and hides every panel except the always and main menu ones.
    /// </summary>
    void Start() {

        // SET THINGS FOR GOD OF KNOWLEDGE
        publicGM = FindObjectOfType<GM>();
        publicGemManager = FindObjectOfType<gemManager>();
        publicMusicManager = FindObjectOfType<musicManager>();
        publicCharacterControls = FindObjectOfType<characterControls>();

        // SET CHARACTERS
        skinMeshes = characters.GetComponentsInChildren<SkinnedMeshRenderer>();

        // SET SHOWINGS OF OBJECTS
        bucklesObject.SetActive(false);
        shopObject.SetActive(false);
        rewardObject.SetActive(false);

        // SET EVERYONE INVISIBLE
        foreach (Component skin in skinMeshes) {
            ((SkinnedMeshRenderer)skin).enabled = false;
        }


        // MUSIC
        if (PlayerPrefs.GetInt("musicActivated", 1) == 1) {
            // A missing musicActivated key defaults to 1, so music starts on for a fresh install.
            GM.musicActivated = true;
            musicToggle.isOn = true;

            publicMusicManager.unMuteMusic();
        }

        // Only the stored values 1 and 0 are handled. Any other value matches neither branch and
        // leaves GM.musicActivated, the toggle and the mixer as they were.
        if (PlayerPrefs.GetInt("musicActivated", 1) == 0) {
            GM.musicActivated = false;
            musicToggle.isOn = false;
            publicMusicManager.muteMusic();
        }
        Debug.Log("Music Activated Pref " + PlayerPrefs.GetInt("musicActivated", 1));
        
        // CharacterKey defaults to 1, so the first prefab is spawned when nothing has been stored.
        GM.characterSelected = PlayerPrefs.GetInt("CharacterKey", 1);

        // HIDE FB & VIDEO
        rewardedVideo.gameObject.SetActive(false);

        //CHOOSE MESSAGE
        fbLike.gameObject.SetActive(false);

        messageLocked = false;

        // GET PLAYER COORDINATES
        GM.xchar = 0.0f;
        // Fixed spawn point kept in GM. Button_Click_SHOPbacktoMenu uses it again when it respawns
        // the character.
        GM.ychar = 0.5f;
        GM.zchar = -0.2f;

        // SPAWN CURRENT CHARACTER
        if (GM.characterSelected == 1 && !GM.gameOver) {
            // At most one of the eight checks matches, and while GM.gameOver is set none of them
            // spawns. The Player-tag lookup below needs the spawned object, so a stored index
            // outside 1 to 8 leaves it nothing to find.
            Instantiate(character1, new Vector3(GM.xchar, GM.ychar, GM.zchar), character1.rotation);
        }

        if (GM.characterSelected == 2 && !GM.gameOver) {
            Instantiate(character2, new Vector3(GM.xchar, GM.ychar, GM.zchar), character2.rotation);
        }

        if (GM.characterSelected == 3 && !GM.gameOver) {
            Instantiate(character3, new Vector3(GM.xchar, GM.ychar, GM.zchar), character3.rotation);
        }

        if (GM.characterSelected == 4 && !GM.gameOver) {
            Instantiate(character4, new Vector3(GM.xchar, GM.ychar, GM.zchar), character4.rotation);
        }

        if (GM.characterSelected == 5 && !GM.gameOver) {
            Instantiate(character5, new Vector3(GM.xchar, GM.ychar, GM.zchar), character5.rotation);
        }

        if (GM.characterSelected == 6 && !GM.gameOver) {
            Instantiate(character6, new Vector3(GM.xchar, GM.ychar, GM.zchar), character6.rotation);
        }

        if (GM.characterSelected == 7 && !GM.gameOver) {
            Instantiate(character7, new Vector3(GM.xchar, GM.ychar, GM.zchar), character7.rotation);
        }

        if (GM.characterSelected == 8 && !GM.gameOver) {
            Instantiate(character8, new Vector3(GM.xchar, GM.ychar, GM.zchar), character8.rotation);
        }



        // STARTING - CHARACTER TRANSFORM (if it exists, listed in globals)
        GM.playerTransform = GameObject.FindGameObjectWithTag("Player").transform;

        // CAMERAS
        mainCamera.enabled = true;
        // Only the main camera starts enabled. The panel buttons below swap which camera renders.
        characterSelectorCamera.enabled = false;
        blurCamera.enabled = false;
        overBucklesCamera.enabled = false;
        bucklesSelectorCamera.enabled = false;
        dailyCamera.enabled = false;

        //SCREENSHOT
        screenshotTaken = false;
        screenshotButton = false;

        // GAME OVER MENU
        reviveWait = 0.0f;

        // Cleared here and set by Button_Click_Start. It is static, so without this line it would
        // keep its value across a scene reload.
        startCamAnim = false;

        // Power-up durations are worked out from their levels before any timer uses them as a
        // divisor.
        checkPowerupLevels();


        // CANVAS CHECKS
        // ALWAYS
        alwaysCanvas.alpha = 1;
        alwaysCanvas.interactable = true;
        // The always panel is drawn but ignored by raycasts, so clicks pass through it to the
        // panels below.
        alwaysCanvas.blocksRaycasts = false;

        // MAINMENU
        mainmenuCanvas.alpha = 1;
        mainmenuCanvas.interactable = true;
        mainmenuCanvas.blocksRaycasts = true;

        // THIRST
        thirstCanvas.alpha = 0;
        thirstCanvas.interactable = false;
        thirstCanvas.blocksRaycasts = false;

        // INGAME
        ingameCanvas.alpha = 0;
        ingameCanvas.interactable = false;
        ingameCanvas.blocksRaycasts = false;

        // SHOP
        shopCanvas.alpha = 0;
        shopCanvas.interactable = false;
        shopCanvas.blocksRaycasts = false;

        // GAMEOVER
        gameoverCanvas.alpha = 0;
        gameoverCanvas.interactable = false;
        gameoverCanvas.blocksRaycasts = false;

        // TEMP GAMEOVER
        tempgameoverCanvas.alpha = 0;
        tempgameoverCanvas.interactable = false;
        tempgameoverCanvas.blocksRaycasts = false;

        // SETTINGS
        settingsCanvas.alpha = 0;
        settingsCanvas.interactable = false;
        settingsCanvas.blocksRaycasts = false;

        // PAUSE
        pauseCanvas.alpha = 0;
        pauseCanvas.interactable = false;
        pauseCanvas.blocksRaycasts = false;

        // MAGNET
        magnetCanvas.alpha = 0;
        magnetCanvas.interactable = false;
        magnetCanvas.blocksRaycasts = false;

        // DOUBLE
        doubleCanvas.alpha = 0;
        doubleCanvas.interactable = false;
        doubleCanvas.blocksRaycasts = false;

        // BUCKLES
        bucklesCanvas.alpha = 0;
        bucklesCanvas.interactable = false;
        bucklesCanvas.blocksRaycasts = false;

        // DAILY
        dailyCanvas.alpha = 0;
        dailyCanvas.interactable = false;
        dailyCanvas.blocksRaycasts = false;



        // BOOLEAN CHECKS
        GM.magnetPowerActivated = false;
        // The power-up flags are static and would otherwise carry over from the run before a
        // reload.
        GM.doublePowerActivated = false;

        // INGAME SCORE TEXT CHECK
        mainmenuhighscoreText.text = "Highscore: " + (int)PlayerPrefs.GetFloat("HighscoreKey");

        // GEMS
        GM.gems = PlayerPrefs.GetInt("GemKey", 0);
    }


    /// <summary>
    /// Runs once per frame and turns the GM state into panel visibility. Later blocks overwrite
    /// earlier ones within the same frame, and the values left at the end of Update are the ones
    /// rendered.
    /// </summary>
    void Update() {

        // GET GAME STATE
        if (gamestateCheck == false) {
            // gameStateKey is read only once per scene load. Button_Click_Restart stores 1 before
            // reloading, so the new scene hides the menu and calls Button_Click_Start by name
            // through Invoke 0.5 s later. Button_Click_InfiniteHome stores 0, and the menu stays.
            GM.gameState = PlayerPrefs.GetInt("gameStateKey", 0);

            Debug.Log("Game state: " + GM.gameState);

            if (GM.gameState == 1) {
                mainmenuCanvas.alpha = 0;
                mainmenuCanvas.interactable = false;
                mainmenuCanvas.blocksRaycasts = false;
                Invoke("Button_Click_Start", 0.5f);
            }
            gamestateCheck = true;
        }
       
        // Thirst system
        thirstTimer.fillAmount = GM.thirst;
        // Color.Lerp clamps t to 0..1, so any thirst from 0.4 up shows highColor. For example,
        // thirst 0.2 gives t 0.5, halfway between the two colours.
        thirstTimer.color = Color.Lerp(lowColor, highColor, thirstTimer.fillAmount*2.5f);

        // Main menu highscore
        mainmenuhighscoreText.text = "BEST  " + PlayerPrefs.GetFloat("HighscoreKey").ToString("F1") + " km";

       


        // CHECKERS FOR THIRST
        if (GM.gameActive && GM.thirst < 0.4 && GM.thirst > 0.01) {
            // The thirst panel shows during play while thirst is strictly between 0.01 and 0.4,
            // and the corner animation trigger fires on every such frame. At 0.01 or below during
            // play, neither this check nor the next changes the panel, so it keeps its state from
            // the frame before.
            thirstCanvas.alpha = 1;
            thirstCanvas.interactable = true;
            thirstCanvas.blocksRaycasts = true;
            cornerScaler.cornerAnim.SetTrigger("go");
        }


        if (!GM.gameActive || GM.thirst >= 0.4) {
            thirstCanvas.alpha = 0;
            thirstCanvas.interactable = false;
            thirstCanvas.blocksRaycasts = false;
        }

        // CONSTONAT SCORES
        // mainmenu
        gemsText.text = PlayerPrefs.GetInt("GemKey").ToString("###,###,##0");

        //FOR SAFETY REASONS
        if (!GM.gameOver || !GM.tempgameOver) {
            // in game
            ingamescoreText.text = GM.score.ToString("F1");
            // This condition fails only when gameOver and tempgameOver are both set. In every
            // other frame it hides both end panels, and the game-over and revive blocks below then
            // show again whichever panel they need later in the same frame. The score uses F1, so
            // 12.34 shows as 12.3.
            gameoverCanvas.alpha = 0;
            gameoverCanvas.interactable = false;
            gameoverCanvas.blocksRaycasts = false;
            tempgameoverCanvas.alpha = 0;
            tempgameoverCanvas.interactable = false;
            tempgameoverCanvas.blocksRaycasts = false;

        }

        // SCORE CHECKS && GAMEOVER FUNCTIONS
        // GAME IS OVER
        if (GM.gameOver == true) {
            // shopTime is set while the shop or buckles screen covers the game-over view; the
            // over-buckles camera stays off then.
            if (shopTime) {
                overBucklesCamera.enabled = false;
            } else {
                overBucklesCamera.enabled = true;
            }


            if (!messageLocked) {
                // Random.Range with int arguments excludes the upper bound. This yields 1 or 2,
                // showing either the rewarded-video button or the like button.
                int message = UnityEngine.Random.Range(1, 3);
                if (message == 1) {
                    rewardedVideo.gameObject.SetActive(true);
                    fbLike.gameObject.SetActive(false);
                }

                if (message == 2) {
                    rewardedVideo.gameObject.SetActive(false);
                    fbLike.gameObject.SetActive(true);
                }

                // CONGRATS TEXTS
                GM.highscore = PlayerPrefs.GetFloat("HighscoreKey");

                //IF SCORE BEATS HIGHSCORE 
                if (GM.score > GM.highscore) {
                    // The test is strictly greater, so a score equal to the stored best saves
                    // nothing.
                    PlayerPrefs.SetFloat("HighscoreKey", GM.score);
                    congratsText.text = "NEW HIGHSCORE!";
                }

                // IF THIRST NOT 0
                if (GM.score < GM.highscore && GM.thirst > 0.01f) {
                    // Values 1 to 4 pick one of four lines. This branch covers an ending with
                    // thirst above 0.01 and the next covers thirst below it. A score equal to the
                    // loaded highscore, or thirst of exactly 0.01, matches none of the three
                    // branches and leaves congratsText unchanged.
                    int congrats = UnityEngine.Random.Range(1, 5);
                    if (congrats == 1) {
                        congratsText.text = "Ouch! That hurt!";
                    }
                    if (congrats == 2) {
                        congratsText.text = "Better luck next time!";
                    }
                    if (congrats == 3) {
                        congratsText.text = "I hate ultras";
                    }
                    if (congrats == 4) {
                        congratsText.text = "Next time I'll be more careful";
                    }
                }

                // IF DIED FROM THIRST LVL 0
                if (GM.score < GM.highscore && GM.thirst < 0.01f) {
                    int congrats = UnityEngine.Random.Range(1, 5);

                    if (congrats == 1) {
                        congratsText.text = "Wow I'm thirsty";
                    }

                    if (congrats == 2) {
                        congratsText.text = "I should stay hydrated next time";
                    }

                    if (congrats == 3) {
                        congratsText.text = "I need more water!";
                    }

                    if (congrats == 4) {
                        congratsText.text = "Water would be great!";
                    }
                }
                // Keeps these choices fixed until the next scene load.
                messageLocked = true;
            }


            // HIDE CANVASES
            tempgameoverCanvas.alpha = 0;
            tempgameoverCanvas.interactable = false;
            tempgameoverCanvas.blocksRaycasts = false;

            ingameCanvas.alpha = 0;
            ingameCanvas.interactable = false;
            ingameCanvas.blocksRaycasts = false;

            // IF VISITING SHOP DONT SHOW
            
            if (!shopTime) {
                // Update shows this panel again on every game-over frame unless shopTime is set.
                // Any screen opened over game over must set shopTime, or the panel comes back on
                // the next frame.
                gameoverCanvas.alpha = 1;
                gameoverCanvas.interactable = true;
                gameoverCanvas.blocksRaycasts = true;
                blurCamera.enabled = true;
            }

            
            magnetCanvas.alpha = 0;
            magnetCanvas.interactable = false;
            magnetCanvas.blocksRaycasts = false;
            doubleCanvas.alpha = 0;
            doubleCanvas.interactable = false;
            doubleCanvas.blocksRaycasts = false;

            // SET SCORES
            gameoverhighscoreText.text = "BEST  " + PlayerPrefs.GetFloat("HighscoreKey").ToString("F1");
            // The best score is read after the possible save above, so a new record shows the same
            // figure as the score.
            gameoverscoreText.text = GM.score.ToString("F1");
        }

        // COUNT DOWN FOR REVIVE
        if (GM.tempgameOver == true && GM.extralife == false) {
            // Runs while a revive is on offer. reviveWait adds each frame's time, and once it
            // passes reviveMaxWait the run ends for good. At 1.5 s and 60 fps that gives about 90
            // frames for Button_Click_ExtraLife, which sets extralife and stops this block.
            reviveWait += Time.deltaTime;

            // SHOW CANVAS
            tempgameoverCanvas.alpha = 1;
            tempgameoverCanvas.interactable = true;
            tempgameoverCanvas.blocksRaycasts = true;

            // HIDE CANVASES
            ingameCanvas.alpha = 0;
            ingameCanvas.interactable = false;
            ingameCanvas.blocksRaycasts = false;
            magnetCanvas.alpha = 0;
            magnetCanvas.interactable = false;
            magnetCanvas.blocksRaycasts = false;
            doubleCanvas.alpha = 0;
            doubleCanvas.interactable = false;
            doubleCanvas.blocksRaycasts = false;

            // TIMER COUNTDOWN
            reviveTimer.fillAmount -= (Time.deltaTime) / reviveMaxWait;

            // END IF TIMER IS 
            if (reviveWait > reviveMaxWait && GM.extralife == false) {
                // Setting gameOver hands the screen to the game-over block, which takes over from
                // the next frame.
                GM.extralife = false;
                GM.gameOver = true;

                tempgameoverCanvas.alpha = 0;
                tempgameoverCanvas.interactable = false;
                tempgameoverCanvas.blocksRaycasts = false;
            }

        }

        // ACTIVE GAME - SET CANVASES
        if (GM.gameActive == true) {
            // MAGNET
            if (GM.magnetPowerActivated == true) {
                // This whole block runs only while gameActive is set, so pausing freezes both
                // timer bars where they are.
                magnetCanvas.alpha = 1;
                magnetCanvas.interactable = true;
                magnetCanvas.blocksRaycasts = true;

                // MANY CANVASES ACTIVATED
                if (GM.magnetPowerActivated && GM.doublePowerActivated) {
                    // When both power-ups run, the two bars sit side by side; each bar's own block
                    // places it, so the magnet bar goes left and the double bar right.
                    magnetTimerObject.transform.localPosition = new Vector3(-80, 0, 0);
                }

                // ONLY MAGNET ACTIVATED
                if (GM.magnetPowerActivated && !GM.doublePowerActivated) {
                    magnetTimerObject.transform.localPosition = new Vector3(0, 0, 0);
                }

                // TIMER CHECKS
                magnetTimer.fillAmount -= (Time.deltaTime) / GM.magnetTime;

                // Image.fillAmount is clamped to 0..1, so the subtraction reaches exactly 0. With
                // magnetTime 5 at 60 fps the bar empties in about 300 frames, and then the flag
                // turns off.
                if (magnetTimer.fillAmount == 0) {
                    GM.magnetPowerActivated = false;
                }
            }

            // NONE ACTIVATED
            if (GM.magnetPowerActivated == false) {
                magnetCanvas.alpha = 0;
                magnetCanvas.interactable = false;
                magnetCanvas.blocksRaycasts = false;
                // Refilled while the power-up is off, so the next pickup starts from a full bar.
                magnetTimer.fillAmount = 1.0f;
            }

            // DOUBLE
            if (GM.doublePowerActivated == true) {
                doubleCanvas.alpha = 1;
                doubleCanvas.interactable = true;
                doubleCanvas.blocksRaycasts = true;

                // MANY CANVASES ACTIVATED
                if (GM.magnetPowerActivated && GM.doublePowerActivated) {
                    doubleTimerObject.transform.localPosition = new Vector3(80, 0, 0);
                }

                // ONLY DOUBLE ACTIVATED
                if (!GM.magnetPowerActivated && GM.doublePowerActivated) {
                    doubleTimerObject.transform.localPosition = new Vector3(0, 0, 0);
                }


                // TIMER CHECKS
                doubleTimer.fillAmount -= (Time.deltaTime) / GM.doubleTime;

                // Same clamped drain as the magnet bar, timed by GM.doubleTime.
                if (doubleTimer.fillAmount == 0) {
                    GM.doublePowerActivated = false;
                }
            }

            // NONE ACTIVATED
            if (GM.doublePowerActivated == false) {
                doubleCanvas.alpha = 0;
                doubleCanvas.interactable = false;
                doubleCanvas.blocksRaycasts = false;
                // Refilled so the next double pickup starts full.
                doubleTimer.fillAmount = 1.0f;
            }
        }

        // SHOW SCREENSHOT BUTTON
        if (GM.gameOver && !screenshotButton) {
            // Runs once per scene after game over. It captures the screen, opens the share button
            // at once, then calls Button_Click_Share again after one second through Invoke.
            Debug.Log("SHOWING SCREENSHOT BUTTON");

            if (!screenshotTaken) {
                VSSHARE.DOTakeScreenShot();
                screenshotTaken = true;
            }
            VSSHARE.DOOpenScreenshotButton();
            Button_Click_Share();
            Invoke("Button_Click_Share", 1.0f);
            screenshotButton = true;


        }
    }

    // CLICK FUNCTION - START
    public void Button_Click_Start() {

        // The run flags and speed are set first, then publicGM.startGame is called, then the
        // panels swap. Update also invokes this method by its name string, so renaming it stops
        // the automatic start after a restart.
        GM.mainMenu = false;
        GM.gameStart = true;
        GM.gameOver = false;
        GM.gameSpeed = 12.0f;
        GM.globalSpeed = 12.0f;
        GM.gameActive = true;


        startCamAnim = true;
        publicGM.startGame();

        // MAINMENU
        mainmenuCanvas.alpha = 0;
        mainmenuCanvas.interactable = false;
        mainmenuCanvas.blocksRaycasts = false;

        // INGAME
        ingameCanvas.alpha = 1;
        ingameCanvas.interactable = true;
        ingameCanvas.blocksRaycasts = true;

        // SWITCH MUSIC TO GAMEMUSIC
        Debug.Log("Game Music Started");
        publicMusicManager.startGameMusic();

    }

    // CLICK FUNCTION - RESTART
    public void Button_Click_Restart() {
        // Stores 1 so the reloaded scene skips the main menu and starts a run by itself.
        PlayerPrefs.SetInt("gameStateKey", 1);

        //DISABLE CAMERA
        overBucklesCamera.enabled = false;


        // LOAD SCENE 
        SceneManager.LoadScene("Infinite");


        // CAMERA STUCK
        GM.mainMenu = true;
        // GM fields are static and outlive the reload. SceneManager.LoadScene completes on a later
        // frame, so these resets are in place before the new scene's Start and Update read them.
        GM.gameStart = false;
        GM.gameOver = false;
        GM.tempgameOver = false;
        GM.revived = false;
        GM.extralife = false;

        GM.gameActive = false;
        GM.gameSpeed = 0.0f;
        GM.magnetPowerActivated = false;
        GM.doublePowerActivated = false;
    }

    // CLICK FUNCTION - BACK TO MENU
    public void Button_Click_InfiniteHome() {
        // Stores 0 so the reloaded scene stays on the main menu.
        PlayerPrefs.SetInt("gameStateKey", 0);

        overBucklesCamera.enabled = false;


        // LOAD SCENE 
        SceneManager.LoadScene("Infinite");

        publicMusicManager.startMenuMusic();
        GM.mainMenu = true;
        GM.gameStart = false;
        GM.gameOver = false;
        GM.tempgameOver = false;
        GM.revived = false;
        GM.extralife = false;

        GM.gameActive = false;
        GM.gameSpeed = 0.0f;
        GM.magnetPowerActivated = false;
        GM.doublePowerActivated = false;
    }

    // CLICK FUNCTION - BACK TO MENU
    public void Button_Click_levelsClick() {

        // LOAD SCENE 
        SceneManager.LoadScene("Levels");

    }

    // CLICK FUNCTION - BACK TO MENU
    public void Button_Click_levelsBackClick() {
    }


    // CLICK FUNCTION - RESET PREFS
    public void Button_Click_ResetPrefs() {
        // Clears every saved key, including gems, highscore, character, music and gameStateKey.
        // Each read afterwards falls back to its default, such as 0 gems, character 1 and music
        // on.
        PlayerPrefs.DeleteAll();
    }

    // CLICK FUNCTION - EXTRA LIFE
    public void Button_Click_ExtraLife() {

        // REVIVE COST CHECK
        GM.gems = PlayerPrefs.GetInt("GemKey");
        
        // The cost is checked against the saved balance; for example, 150 gems with reviveCost 100
        // leaves 50 written back. With too few gems nothing happens and the revive countdown in
        // Update keeps running.
        if (GM.gems >= GM.reviveCost) {
            // HIDE CANVAS
            tempgameoverCanvas.alpha = 0;
            tempgameoverCanvas.interactable = false;
            tempgameoverCanvas.blocksRaycasts = false;

            // SHOW CANVAS
            ingameCanvas.alpha = 1;
            ingameCanvas.interactable = true;
            ingameCanvas.blocksRaycasts = true;

            // BOOLEAN CHECK
            GM.collided = false;
            GM.extralife = true;
            screenshotTaken = false;

            // CHANGE GEM COUNT
            GM.gems = PlayerPrefs.GetInt("GemKey");
            GM.gems -= GM.reviveCost;
            PlayerPrefs.SetInt("GemKey", GM.gems);

            // Immunity is cleared by stopImmunity after 3 s, and speed is restored by revivedDelay
            // after 1 s. Both coroutines are started by name, so their method names must match
            // these strings.
            GM.immunity = true;
            GM.boosting = false;

            GM.gameActive = true;

            // BOOLEAN CHECK
            GM.magnetPowerActivated = false;
            GM.doublePowerActivated = false;
            StartCoroutine("stopImmunity");
            characterControls.anim.SetBool("extraLife", true);
            StartCoroutine("revivedDelay");
            characterControls.anim.SetBool("gameOverBool", false);
            // Full thirst keeps the thirst panel hidden, since Update shows it only below 0.4.
            GM.thirst = 1.0f;
            characterControls.thirstLocked = false;
        }
    }

    /// <summary>
    /// Waits one second after the revive, then sets the revived animation flag and restores run
    /// speed 12.
    /// </summary>
    IEnumerator revivedDelay() {
        yield return new WaitForSeconds(1);
        characterControls.anim.SetBool("revived", true);
        GM.gameSpeed = 12.0f;
        GM.revived = true;
    }

    /// <summary>
    /// Ends the post-revive immunity three seconds after it began.
    /// </summary>
    IEnumerator stopImmunity() {
        yield return new WaitForSeconds(3);
        GM.immunity = false;
    }

    /// <summary>
    /// Swaps the main menu for the settings panel; Button_Click_SettingsBackToMenu does the
    /// reverse.
    /// </summary>
    public void Button_Click_Settings() {
       // SHOW CANVAS
            settingsCanvas.alpha = 1;
        settingsCanvas.interactable = true;
        settingsCanvas.blocksRaycasts = true;

        // HIDE CANVAS
        mainmenuCanvas.alpha = 0;
        mainmenuCanvas.interactable = false;
        mainmenuCanvas.blocksRaycasts = false;
    }

    public void Button_Click_SettingsBackToMenu() {
        // HIDE CANVAS
        settingsCanvas.alpha = 0;
        settingsCanvas.interactable = false;
        settingsCanvas.blocksRaycasts = false;

        // SHOW CANVAS
        mainmenuCanvas.alpha = 1;
        mainmenuCanvas.interactable = true;
        mainmenuCanvas.blocksRaycasts = true;
    }

    // CLICK FUNCTION - OPEN SHOP
    public void Button_Click_Shop() {

        // SHOW SHOP CANVAS
        shopObject.SetActive(true);
        shopCanvas.alpha = 1;
        shopCanvas.interactable = true;
        shopCanvas.blocksRaycasts = true;

        // SWITCH CAMERA
        mainCamera.enabled = false;
        // The character selector camera renders the lineup in place of the main view.
        characterSelectorCamera.enabled = true;

        // HIDE OTHER OPEN CANVASES - CHECKS
        gameoverCanvas.alpha = 0;
        gameoverCanvas.interactable = false;
        gameoverCanvas.blocksRaycasts = false;

        mainmenuCanvas.alpha = 0;
        mainmenuCanvas.interactable = false;
        mainmenuCanvas.blocksRaycasts = false;


        // Marks a screen over game over, so Update stops showing the game-over panel again and
        // leaves the blur camera off.
        shopTime = true;
        blurCamera.enabled = false;

        foreach (Component skin in skinMeshes) {
            ((SkinnedMeshRenderer)skin).enabled = true;
        }

        //Destroy character if in menu
        if (GM.gameOver == false) {
            // In the menu the spawned Player is removed while the full lineup is shown, and
            // Button_Click_SHOPbacktoMenu spawns the chosen character again. After game over the
            // Player is kept.
            Destroy(GameObject.FindGameObjectWithTag("Player").gameObject);
        }



    }


    // CLICK FUNCTION - BUY GEM PACK 1
    public void Button_Click_BuyGems1() {

        // Read, add and write back on GemKey; for example, 250 stored becomes 350.
        GM.gems = PlayerPrefs.GetInt("GemKey");
        GM.gems += 100;
        PlayerPrefs.SetInt("GemKey", GM.gems);
    }


    // CLICK FUNCTION - BUY GEM PACK 2
    public void Button_Click_BuyGems2() {

        // Same pattern, adding 500.
        GM.gems = PlayerPrefs.GetInt("GemKey");
        GM.gems += 500;
        PlayerPrefs.SetInt("GemKey", GM.gems);
    }


    // CLICK FUNCTION - BUY GEM PACK 3
    public void Button_Click_BuyGems3() {

        // Same pattern, adding 2000.
        GM.gems = PlayerPrefs.GetInt("GemKey");
        GM.gems += 2000;
        PlayerPrefs.SetInt("GemKey", GM.gems);
    }


    // CLICK FUNCTION - BUY COIN PACK 1
    public void Button_Click_BuyCoins1() {
        // Runs only with at least 1000 gems saved. GemKey loses 1000 and is the only key written
        // here.
        if (PlayerPrefs.GetInt("GemKey") >= 1000) {
            GM.gems = PlayerPrefs.GetInt("GemKey");
            GM.gems -= 1000;
            PlayerPrefs.SetInt("GemKey", GM.gems);
        }

    }


    // CLICK FUNCTION - BUY COIN PACK 2
    public void Button_Click_BuyCoins2() {
        // Runs only with at least 3000 gems. CoinKey is read and written back with the value it
        // had, while GemKey drops by 3000.
        if (PlayerPrefs.GetInt("GemKey") >= 3000) {
            GM.coins = PlayerPrefs.GetInt("CoinKey");
            GM.gems = PlayerPrefs.GetInt("GemKey");
            GM.gems -= 3000;
            PlayerPrefs.SetInt("GemKey", GM.gems);
            PlayerPrefs.SetInt("CoinKey", GM.coins);
        }
    }


    // CLICK FUNCTION - BUY COIN PACK 3
    public void Button_Click_BuyCoins3() {
        if (PlayerPrefs.GetInt("GemKey") >= 10000) {
            GM.coins = PlayerPrefs.GetInt("CoinKey");
            GM.gems = PlayerPrefs.GetInt("GemKey");

            // For example, 12000 gems and 5 coins become 2000 gems and 25 coins.
            GM.coins += 20;
            GM.gems -= 10000;

            PlayerPrefs.SetInt("GemKey", GM.gems);
            PlayerPrefs.SetInt("CoinKey", GM.coins);
        }
    }

    // CLICK FUNCTION - FB LIKE
    public void Button_Click_ShopFBlike() {

        // The 1000-gem grant depends on fbclicked being 0. The flag is set after the page opens,
        // so later presses only open the page.
        if (PlayerPrefs.GetInt("fbclicked", 0) == 0) {
            GM.gems = PlayerPrefs.GetInt("GemKey");
            GM.gems += 1000;
            PlayerPrefs.SetInt("GemKey", GM.gems);
        }

         Application.OpenURL("http://facebook.com/exampleStudioPage");

        PlayerPrefs.SetInt("fbclicked", 1);
    }

    // CLICK FUNCTION - VIDEO
    public void Button_Click_ShopWatchVid() {
    }


    // CLICK FUNCTION - BUCKLES
    public void Button_Click_Extras() {

        // LOAD SCENE 
        SceneManager.LoadScene("Extras");

    }

    // CLICK FUNCTION - BACK TO MENU from BUCKLES
    public void Button_Click_backtoMenufromBuckles() {
        // INIT CANVASES
        bucklesObject.SetActive(false);

        // RESET BOOLEANS
        GM.mainMenu = true;
        // Clearing shopTime lets Update show the game-over panel again if the run has ended.
        shopTime = false;
        bucklesSelectorCamera.enabled = false;

        // SWITCH CAMERA
        mainCamera.enabled = true;
        characterSelectorCamera.enabled = false;
        blurCamera.enabled = false;


        // ALWAYS
        alwaysCanvas.alpha = 1;
        alwaysCanvas.interactable = true;
        alwaysCanvas.blocksRaycasts = false;

        // INGAME
        ingameCanvas.alpha = 0;
        ingameCanvas.interactable = false;
        ingameCanvas.blocksRaycasts = false;

        // SHOP
        shopCanvas.alpha = 0;
        shopCanvas.interactable = false;
        shopCanvas.blocksRaycasts = false;


        // GAMEOVER
        gameoverCanvas.alpha = 0;
        gameoverCanvas.interactable = false;
        gameoverCanvas.blocksRaycasts = false;


        // SETTINGS
        settingsCanvas.alpha = 0;
        settingsCanvas.interactable = false;
        settingsCanvas.blocksRaycasts = false;

        // BUCKLES
        bucklesCanvas.alpha = 0;
        bucklesCanvas.interactable = false;
        bucklesCanvas.blocksRaycasts = false;

        // CHECK IF GAMEOVER
        if (GM.gameOver == true) {
            // Exactly one of the game-over and main menu panels is turned back on, chosen by
            // GM.gameOver.
            gameoverCanvas.alpha = 1;
            gameoverCanvas.interactable = true;
            gameoverCanvas.blocksRaycasts = true;
        }

        // IF NOT GAMEOVER, MAIN MENU ON
        if (GM.gameOver == false) {
            mainmenuCanvas.alpha = 1;
            mainmenuCanvas.interactable = true;
            mainmenuCanvas.blocksRaycasts = true;
        }
    }


    // CLICK FUNCTION - BACK TO MENU from SHOP
    public void Button_Click_SHOPbacktoMenu() {

        // INIT CANVASES
        shopObject.SetActive(false);

        // BOOLEAN CHECKS
        GM.mainMenu = true;

        // SWITCH CAMERA
        mainCamera.enabled = true;
        characterSelectorCamera.enabled = false;
        blurCamera.enabled = false;
        bucklesSelectorCamera.enabled = false;

        // Clearing shopTime lets Update show the game-over panel again on the next frame.
        shopTime = false;

        foreach (Component skin in skinMeshes) {
            ((SkinnedMeshRenderer)skin).enabled = false;
        }

        // MAINMENU ON?
        if (GM.gameStart == false && GM.gameOver == false) {
            // The character is respawned only on the menu before a run, undoing the removal in
            // Button_Click_Shop, at the spawn point Start stored in GM.
            mainmenuCanvas.alpha = 1;
            mainmenuCanvas.interactable = true;
            mainmenuCanvas.blocksRaycasts = true;

            // Read again so the latest stored choice is the one spawned.
            GM.characterSelected = PlayerPrefs.GetInt("CharacterKey", 1);

            // MANAGE CHARACTER SPAWN
            if (GM.characterSelected == 1) {
                if (!GM.gameOver==true) {
                    Instantiate(character1, new Vector3(GM.xchar, GM.ychar, GM.zchar), character1.rotation);
                }
            }

            if (GM.characterSelected == 2) {
                if (!GM.gameOver == true) {
                    Instantiate(character2, new Vector3(GM.xchar, GM.ychar, GM.zchar), character2.rotation);
                }
            }

            if (GM.characterSelected == 3) {
                if (!GM.gameOver == true) {
                    Instantiate(character3, new Vector3(GM.xchar, GM.ychar, GM.zchar), character3.rotation);
                }
            }

            if ((GM.characterSelected == 4)) {
                if (!GM.gameOver == true) {
                    Instantiate(character4, new Vector3(GM.xchar, GM.ychar, GM.zchar), character4.rotation);
                }
            }


            if (GM.characterSelected == 5) {
                if (!GM.gameOver == true) {
                    Instantiate(character5, new Vector3(GM.xchar, GM.ychar, GM.zchar), character5.rotation);
            }
        }

            if (GM.characterSelected == 6) {
                if (!GM.gameOver == true) {
                    Instantiate(character6, new Vector3(GM.xchar, GM.ychar, GM.zchar), character6.rotation);
            }
        }

            if (GM.characterSelected == 7) {
                if (!GM.gameOver == true) {
                    Instantiate(character7, new Vector3(GM.xchar, GM.ychar, GM.zchar), character7.rotation);
            }
            }

            if (GM.characterSelected == 8) {
                if (!GM.gameOver == true) {
                    Instantiate(character8, new Vector3(GM.xchar, GM.ychar, GM.zchar), character8.rotation);
            }
        }

            // CHARACTER TRANSFORM
            GM.playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
            // moveCam gets the new Player and the object tagged charRot. Both lookups expect those
            // tagged objects to exist after the Instantiate above.
            moveCam.player = GameObject.FindGameObjectWithTag("Player").transform;
            moveCam.characterMount = GameObject.FindGameObjectWithTag("charRot").transform;
        }

        // GAMEOVER ON?
        if (GM.gameOver == true) {
            // After game over only the blur camera comes back here. The game-over panel is hidden
            // just below and reappears through Update on the next frame, since shopTime is now
            // false.
            blurCamera.enabled = true;
        }

        // ALWAYS
        alwaysCanvas.alpha = 1;
        alwaysCanvas.interactable = true;
        alwaysCanvas.blocksRaycasts = false;

        // INGAME
        ingameCanvas.alpha = 0;
        ingameCanvas.interactable = false;
        ingameCanvas.blocksRaycasts = false;

        // SHOP
        shopCanvas.alpha = 0;
        shopCanvas.interactable = false;
        shopCanvas.blocksRaycasts = false;

        // GAMEOVER
        gameoverCanvas.alpha = 0;
        gameoverCanvas.interactable = false;
        gameoverCanvas.blocksRaycasts = false;

        // SETTINGS
        settingsCanvas.alpha = 0;
        settingsCanvas.interactable = false;
        settingsCanvas.blocksRaycasts = false;

        // BUCKLES
        bucklesCanvas.alpha = 0;
        bucklesCanvas.interactable = false;
        bucklesCanvas.blocksRaycasts = false;
    }


    // CLICK FUNCTION - WATCH VIDEO FOR EXTRA LIFE
    public void Button_Click_WatchVideo() {
    }



    // CLICK FUNCTION - PAUSE
    public void Button_Click_Pause() {
        // Clearing gameActive freezes the power-up timers and hides the thirst panel in Update.
        GM.paused = true;
        pauseCanvas.alpha = 1;
        pauseCanvas.interactable = true;
        pauseCanvas.blocksRaycasts = true;

        GM.gameActive = false;
    }

    // CLICK FUNCTION - UNPAUSE
    public void Button_Click_unPause() {
        // Setting gameActive again lets Update resume the power-up timers from where they stopped.
        GM.paused = false;
        pauseCanvas.alpha = 0;
        pauseCanvas.interactable = false;
        pauseCanvas.blocksRaycasts = false;

        GM.gameActive = true;
    }

    // CLICK FUNCTION - BUCKLES
    public void Button_Click_Buckles() {
        // Like the shop, this screen sets shopTime, so it can open over game over without Update
        // showing that panel again.
        bucklesObject.SetActive(true);

        // SHOW SHOP CANVAS
        bucklesCanvas.alpha = 1;
        bucklesCanvas.interactable = true;
        bucklesCanvas.blocksRaycasts = true;

        // HIDE OTHER OPEN CANVASES - CHECKS
        mainmenuCanvas.alpha = 0;
        mainmenuCanvas.interactable = false;
        mainmenuCanvas.blocksRaycasts = false;

        gameoverCanvas.alpha = 0;
        gameoverCanvas.interactable = false;
        gameoverCanvas.blocksRaycasts = false;


        // SWITCH CAMERA
        shopTime = true;
        mainCamera.enabled = false;
        blurCamera.enabled = false;
        bucklesSelectorCamera.enabled = true;

        // Check highscore
        GM.highscore = PlayerPrefs.GetFloat("HighscoreKey");
    }




    //-----------------------BUTTONS DAILY REWARD-------------------




    public void Button_Click_DailyReward() {
        // Opened from the main menu. It does not set shopTime, and
        // Button_Click_backtomenufromDaily always restores the main menu panel.
        rewardObject.SetActive(true);

        // SHOW SHOP CANVAS
        dailyCanvas.alpha = 1;
        dailyCanvas.interactable = true;
        dailyCanvas.blocksRaycasts = true;

        // SWITCH CAMERA
        mainCamera.enabled = false;
        blurCamera.enabled = false;
        dailyCamera.enabled = true;

        // HIDE OTHER OPEN CANVASES - CHECKS
        mainmenuCanvas.alpha = 0;
        mainmenuCanvas.interactable = false;
        mainmenuCanvas.blocksRaycasts = false;
    }

    public void Button_Click_backtomenufromDaily() {
        rewardObject.SetActive(false);

        // SHOW SHOP CANVAS
        dailyCanvas.alpha = 0;
        dailyCanvas.interactable = false;
        dailyCanvas.blocksRaycasts = false;

        // HIDE OTHER OPEN CANVASES - CHECKS
        mainmenuCanvas.alpha = 1;
        mainmenuCanvas.interactable = true;
        mainmenuCanvas.blocksRaycasts = true;

        // SWITCH CAMERA
        mainCamera.enabled = true;
        blurCamera.enabled = false;
        dailyCamera.enabled = false;
    }

    // CLICK FUNCTION - MUSIC TOGGLE
    public void Button_ToggleMusic() {
        // Flips based on the stored pref, not the toggle's current state. A missing key counts as
        // 1, so the first press mutes.
        if (PlayerPrefs.GetInt("musicActivated", 1) == 1) {
            GM.musicActivated = false;
            musicToggle.isOn = false;
            publicMusicManager.muteMusic();
            PlayerPrefs.SetInt("musicActivated", 0);
        } else {
            GM.musicActivated = true;
            musicToggle.isOn = true;
            publicMusicManager.unMuteMusic();
            PlayerPrefs.SetInt("musicActivated", 1);
        }
        Debug.Log("Music Activated Pref " + PlayerPrefs.GetInt("musicActivated"));
    }

    /// <summary>
    /// Hides the share icon that Update and the share buttons open.
    /// </summary>
    public void HideVerySimpleShare() {
        VSSHARE.DOHideScreenshotIcon();
    }

    public void Button_Click_Share() {
        VSSHARE.DOOpenScreenshotButton();
    }

    /// <summary>
    /// Captures first, then opens the share button one second later through laterShare. This is the
    /// same order Update uses after game over.
    /// </summary>
    public void Button_Click_ShareOtherScreens() {
        Debug.Log("Screenshot Taken");
        VSSHARE.DOTakeScreenShot();
        Invoke("laterShare", 1.0f);
    }

    /// <summary>
    /// Called by name through Invoke, so its name must match the string above.
    /// </summary>
    void laterShare() {
        VSSHARE.DOOpenScreenshotButton();
    }

    // CLICK FUNCTION - Leaderboard
    public void Button_Click_Leaderboard() {
        
    }

    // CLICK FUNCTION - Open Facebook
    public void Button_Click_OpenFacebook() {
        Application.OpenURL("http://facebook.com/exampleStudioPage");
    }

    // CLICK FUNCTION - Rate App
    public void Button_Click_RateApp() {
        Application.OpenURL("https://facebook.com/exampleStudioPage");
    }

    // POWER UPS
    public static void checkPowerupLevels() {
        // Each power-up lasts its level plus 2 seconds, so level 0 gives 2 s and level 3 gives 5
        // s. Update divides by these values to drain the bars, so this must run before a timer
        // does.
        GM.magnetTime = GM.magnetLevel + 2;
        GM.doubleTime = GM.doubleLevel + 2;
    }
}
