/*
 * Drives a menu camera that glides between named mount objects while the player browses
 * characters, and runs the character and power-up shop around it. Start loads the unlock flags,
 * gems, chosen character and two upgrade levels from PlayerPrefs into GM, picks the mount for the
 * chosen character, then refreshes the panels. Update re-applies the section, arrow and price
 * panels every frame, rewrites the select button for the viewed character, eases the camera toward
 * currentMount and widens the field of view while it moves. Button handlers change viewCharacter,
 * section or the saved values, and the next Update draws the result.
 */
using UnityEngine;
using UnityEngine.UI;

public class camCharacterSelector : MonoBehaviour
{
    /// <summary>
    /// Fraction of the remaining gap to currentMount closed each Update by Lerp and Slerp. At 0.1
    /// each frame covers 10% of what is left, so the motion slows near the target and depends on
    /// frame rate. At 1 the camera snaps to the mount, and at 0 it never moves.
    /// </summary>
    public float speedFactor = 0.1f;

    /// <summary>
    /// Scales the distance the camera moved this frame before it is added to the base field of view
    /// of 60. For example, a 0.5 unit step with a factor of 1 gives 60.5 degrees.
    /// </summary>
    public float zoomFactor = 1f;

    /// <summary>
    /// Target the camera eases toward. Start and setnewMount set it by finding an object named
    /// "mounty" plus the character number. Update reads its position every frame, so it must refer
    /// to a live transform from the first frame on.
    /// </summary>
    public Transform currentMount;
    public Transform levelsMount;
    public Transform characterMount;
    public Transform mainmenuMount;
    public Camera cameraComp;
    /// <summary>
    /// Camera position at the end of the previous Update, used to measure this frame's movement.
    /// Its default is Vector3.zero, so the first frame measures the distance from the origin.
    /// </summary>
    Vector3 lastPosition;
    public Transform background;

    public int selectedMount;

    public float posx; 
    public float posy; 
    public float posz; 
    public float rotx;
    public float roty;
    public float rotz;

    public int totalChars;

    public int menuSelected;

    /// <summary>
    /// Number of the character on show, counted from 1. It differs from GM.characterSelected until
    /// Select succeeds. Next and Previous keep it within 1 to 6.
    /// </summary>
    public int viewCharacter;

    /// <summary>
    /// Visible tab: 1 is character selection, 2 is power-ups, 3 is the purchase panel with the shop
    /// scroll. checkSection maps it to canvases, and any other value leaves them as they are.
    /// </summary>
    int section = 1;

    /// <summary>
    /// Each CanvasGroup is shown or hidden by setting alpha, interactable and blocksRaycasts
    /// together, so a hidden panel neither draws nor takes clicks.
    /// </summary>
    public CanvasGroup characterSelectionCanvas;
    public CanvasGroup nextCanvas;
    public CanvasGroup previousCanvas;
    public CanvasGroup selectCanvas;
    public CanvasGroup charPriceCanvas;
    public CanvasGroup powerupCanvas;
    public CanvasGroup purchaseCanvas;
    public CanvasGroup poorCanvas;
    public GameObject shopScroll;


    public Image magnetLevelImage;
    public Image doubleLevelImage;
    public Text magnetPriceText;
    public Text doublePriceText;
    public Button magnetButton;
    public Button doubleButton;
    public Text magnetFull;
    public Text doubleFull;

    public Button selectButton;
    public Text gemsText;
    public Text characterPriceText;
    public Text charSelected;
    public Text charViewing;

    /// <summary>
    /// Both keys are polled in Update: resetPrefs deletes every saved value, and holding moreCoins
    /// adds gems.
    /// </summary>
    public KeyCode resetPrefs;
    public KeyCode moreCoins;

    /// <summary>
    /// Found once in Start. checkSection uses its blurCamera only while canvasManager.shopTime is
    /// true.
    /// </summary>
    private canvasManager publicCanvasManager;

    // Start is called before the first frame update
    void Start()
    {
        // The panel starts hidden so that it appears only through openPoor.
        poorCanvas.alpha = 0f;
        poorCanvas.interactable = false;
        poorCanvas.blocksRaycasts = false;

        // Looked up once here because checkSection, which reads it, runs every frame.
        publicCanvasManager = FindObjectOfType<canvasManager>();
        
        // Unlock flags are 1 for unlocked and 0 for locked. With nothing saved, characters 1 and 2
        // start unlocked and 3 to 8 start locked. GemKey falls back to 0.
        GM.character1Unlocked = PlayerPrefs.GetInt("C1Un", 1);
        GM.character2Unlocked = PlayerPrefs.GetInt("C2Un", 1);
        GM.character3Unlocked = PlayerPrefs.GetInt("C3Un", 0);
        GM.character4Unlocked = PlayerPrefs.GetInt("C4Un", 0);
        GM.character5Unlocked = PlayerPrefs.GetInt("C5Un", 0);
        GM.character6Unlocked = PlayerPrefs.GetInt("C6Un", 0);
        GM.character7Unlocked = PlayerPrefs.GetInt("C7Un", 0);
        GM.character8Unlocked = PlayerPrefs.GetInt("C8Un", 0);
        GM.gems = PlayerPrefs.GetInt("GemKey");

        // CharacterKey falls back to 1. Viewing starts on the chosen character so the camera opens
        // at that character's mount.
        GM.characterSelected = PlayerPrefs.GetInt("CharacterKey", 1);
        viewCharacter = GM.characterSelected;
        // Each check picks the mount named after the number. For a saved number outside 1 to 8
        // none match, and currentMount keeps its inspector value.
        if(viewCharacter == 1)
        {
            currentMount = GameObject.Find("mounty1").transform;
        }
        if(viewCharacter == 2)
        {
            currentMount = GameObject.Find("mounty2").transform;
        }      
        if(viewCharacter == 3)
        {
            currentMount = GameObject.Find("mounty3").transform;
        }      
        if(viewCharacter == 4)
        {
            currentMount = GameObject.Find("mounty4").transform;
        }      
        if(viewCharacter == 5)
        {
            currentMount = GameObject.Find("mounty5").transform;
        }    
        if(viewCharacter == 6)
        {
            currentMount = GameObject.Find("mounty6").transform;
        }    
        if(viewCharacter == 7)
        {
            currentMount = GameObject.Find("mounty7").transform;
        }    
        if(viewCharacter == 8)
        {
            currentMount = GameObject.Find("mounty8").transform;
        }    
        // Both upgrade levels start at 1 when nothing is saved. Levels run from 1 to 6.
        GM.magnetLevel = PlayerPrefs.GetInt("magnetLevel", 1);
        GM.doubleLevel = PlayerPrefs.GetInt("doubleLevel", 1);

        // (level - 1) * 0.2 maps levels 1 to 6 onto a fill of 0 to 1. For example, level 3 gives
        // 0.4 and level 6 gives a full bar.
        magnetLevelImage.fillAmount = (GM.magnetLevel-1) * 0.2f;
        doubleLevelImage.fillAmount = (GM.doubleLevel-1) * 0.2f;

        // Runs the same three refreshes as Update, so the first drawn frame already shows the
        // right tab, arrows and prices.
        checkbuttonCanvas();

        checkSection();

        checkPrices();
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshing every frame makes changes from button handlers show without any extra calls.
        checkbuttonCanvas();

        checkSection();

        checkPrices();

        // Both labels are rewritten each frame from the current values.
        charSelected.text = "Character Selected: " + GM.characterSelected.ToString();
        charViewing.text = "Character Viewing: " + viewCharacter.ToString();
        // For the viewed character, three cases are chosen by its unlock flag. Unlocked and
        // selected gives "Selected!". Unlocked with another character selected gives "Select".
        // Locked gives "Buy" and shows the price panel. A flag other than 0 or 1 matches none, so
        // the previous label stays. Unlike the later branches, this one leaves characterPriceText
        // as it was.
        if(viewCharacter == 1)
        {
            if(GM.character1Unlocked == 1 && GM.characterSelected == viewCharacter)
            {
                // GetComponentInChildren returns the first Text found under the button, which is
                // the label being rewritten here.
                selectButton.GetComponentInChildren<Text>().text = "Selected!"; 
                charPriceCanvas.alpha = 0f;
                charPriceCanvas.interactable = false;
                charPriceCanvas.blocksRaycasts = false;
            }
            if(GM.character1Unlocked == 1 && GM.characterSelected != viewCharacter) 
            {
                selectButton.GetComponentInChildren<Text>().text = "Select"; 
                charPriceCanvas.alpha = 0f;
                charPriceCanvas.interactable = false;
                charPriceCanvas.blocksRaycasts = false;
            }
            if(GM.character1Unlocked == 0)
            {
                selectButton.GetComponentInChildren<Text>().text = "Buy"; 
                charPriceCanvas.alpha = 1f;
                charPriceCanvas.interactable = true;
                charPriceCanvas.blocksRaycasts = true;
            }
        }
        if(viewCharacter == 2)
        {
            // The price is written every time, but the panel holding it is visible only in the
            // locked case below.
            characterPriceText.text = GM.character2Price.ToString();
            if(GM.character2Unlocked == 1 && GM.characterSelected == viewCharacter)
            {
                selectButton.GetComponentInChildren<Text>().text = "Selected!"; 
                charPriceCanvas.alpha = 0f;
                charPriceCanvas.interactable = false;
                charPriceCanvas.blocksRaycasts = false;
            }
            if(GM.character2Unlocked == 1 && GM.characterSelected != viewCharacter) 
            {
                selectButton.GetComponentInChildren<Text>().text = "Select"; 
                charPriceCanvas.alpha = 0f;
                charPriceCanvas.interactable = false;
                charPriceCanvas.blocksRaycasts = false;
            }
            if(GM.character2Unlocked == 0)
            {
                selectButton.GetComponentInChildren<Text>().text = "Buy"; 
                charPriceCanvas.alpha = 1f;
                charPriceCanvas.interactable = true;
                charPriceCanvas.blocksRaycasts = true;
            }
        }      
        if(viewCharacter == 3)
        {
            characterPriceText.text = GM.character3Price.ToString();
            if(GM.character3Unlocked == 1 && GM.characterSelected == viewCharacter)
            {
                selectButton.GetComponentInChildren<Text>().text = "Selected!"; 
                charPriceCanvas.alpha = 0f;
                charPriceCanvas.interactable = false;
                charPriceCanvas.blocksRaycasts = false;
            }
            if(GM.character3Unlocked == 1 && GM.characterSelected != viewCharacter) 
            {
                selectButton.GetComponentInChildren<Text>().text = "Select"; 
                charPriceCanvas.alpha = 0f;
                charPriceCanvas.interactable = false;
                charPriceCanvas.blocksRaycasts = false;
            }
            if(GM.character3Unlocked == 0)
            {
                selectButton.GetComponentInChildren<Text>().text = "Buy"; 
                charPriceCanvas.alpha = 1f;
                charPriceCanvas.interactable = true;
                charPriceCanvas.blocksRaycasts = true;
            }
        }      
        if(viewCharacter == 4)
        {
            characterPriceText.text = GM.character4Price.ToString();
            if(GM.character4Unlocked == 1 && GM.characterSelected == viewCharacter)
            {
                selectButton.GetComponentInChildren<Text>().text = "Selected!"; 
                charPriceCanvas.alpha = 0f;
                charPriceCanvas.interactable = false;
                charPriceCanvas.blocksRaycasts = false;
            }
            if(GM.character4Unlocked == 1 && GM.characterSelected != viewCharacter) 
            {
                selectButton.GetComponentInChildren<Text>().text = "Select"; 
                charPriceCanvas.alpha = 0f;
                charPriceCanvas.interactable = false;
                charPriceCanvas.blocksRaycasts = false;
            }
            if(GM.character4Unlocked == 0)
            {
                selectButton.GetComponentInChildren<Text>().text = "Buy"; 
                charPriceCanvas.alpha = 1f;
                charPriceCanvas.interactable = true;
                charPriceCanvas.blocksRaycasts = true;
            }
        }      
        if(viewCharacter == 5)
        {
            characterPriceText.text = GM.character5Price.ToString();
            if(GM.character5Unlocked == 1 && GM.characterSelected == viewCharacter)
            {
                selectButton.GetComponentInChildren<Text>().text = "Selected!"; 
                charPriceCanvas.alpha = 0f;
                charPriceCanvas.interactable = false;
                charPriceCanvas.blocksRaycasts = false;
            }
            if(GM.character5Unlocked == 1 && GM.characterSelected != viewCharacter) 
            {
                selectButton.GetComponentInChildren<Text>().text = "Select"; 
                charPriceCanvas.alpha = 0f;
                charPriceCanvas.interactable = false;
                charPriceCanvas.blocksRaycasts = false;
            }
            if(GM.character5Unlocked == 0)
            {
                selectButton.GetComponentInChildren<Text>().text = "Buy"; 
                charPriceCanvas.alpha = 1f;
                charPriceCanvas.interactable = true;
                charPriceCanvas.blocksRaycasts = true;
            }
        }    
        if(viewCharacter == 6)
        {
            characterPriceText.text = GM.character6Price.ToString();
            if(GM.character6Unlocked == 1 && GM.characterSelected == viewCharacter)
            {
                selectButton.GetComponentInChildren<Text>().text = "Selected!"; 
                charPriceCanvas.alpha = 0f;
                charPriceCanvas.interactable = false;
                charPriceCanvas.blocksRaycasts = false;
            }
            if(GM.character6Unlocked == 1 && GM.characterSelected != viewCharacter) 
            {
                selectButton.GetComponentInChildren<Text>().text = "Select"; 
                charPriceCanvas.alpha = 0f;
                charPriceCanvas.interactable = false;
                charPriceCanvas.blocksRaycasts = false;
            }
            if(GM.character6Unlocked == 0)
            {
                selectButton.GetComponentInChildren<Text>().text = "Buy"; 
                charPriceCanvas.alpha = 1f;
                charPriceCanvas.interactable = true;
                charPriceCanvas.blocksRaycasts = true;
            }
        }    
        if(viewCharacter == 7)
        {
            characterPriceText.text = GM.character7Price.ToString();
            if(GM.character7Unlocked == 1 && GM.characterSelected == viewCharacter)
            {
                selectButton.GetComponentInChildren<Text>().text = "Selected!"; 
                charPriceCanvas.alpha = 0f;
                charPriceCanvas.interactable = false;
                charPriceCanvas.blocksRaycasts = false;
            }
            if(GM.character7Unlocked == 1 && GM.characterSelected != viewCharacter) 
            {
                selectButton.GetComponentInChildren<Text>().text = "Select"; 
                charPriceCanvas.alpha = 0f;
                charPriceCanvas.interactable = false;
                charPriceCanvas.blocksRaycasts = false;
            }
            if(GM.character7Unlocked == 0)
            {
                selectButton.GetComponentInChildren<Text>().text = "Buy"; 
                charPriceCanvas.alpha = 1f;
                charPriceCanvas.interactable = true;
                charPriceCanvas.blocksRaycasts = true;
            }
        }    
        // Next stops at 6, so characters 7 and 8 reach these branches only when Start loads them
        // from CharacterKey.
        if(viewCharacter == 8)
        {
            characterPriceText.text = GM.character8Price.ToString();
            if(GM.character8Unlocked == 1 && GM.characterSelected == viewCharacter)
            {
                selectButton.GetComponentInChildren<Text>().text = "Selected!"; 
                charPriceCanvas.alpha = 0f;
                charPriceCanvas.interactable = false;
                charPriceCanvas.blocksRaycasts = false;
            }
            if(GM.character8Unlocked == 1 && GM.characterSelected != viewCharacter) 
            {
                selectButton.GetComponentInChildren<Text>().text = "Select"; 
                charPriceCanvas.alpha = 0f;
                charPriceCanvas.interactable = false;
                charPriceCanvas.blocksRaycasts = false;
            }
            if(GM.character8Unlocked == 0)
            {
                selectButton.GetComponentInChildren<Text>().text = "Buy"; 
                charPriceCanvas.alpha = 1f;
                charPriceCanvas.interactable = true;
                charPriceCanvas.blocksRaycasts = true;
            }
        }    
        // A constant t gives an exponential approach. With speedFactor 0.1 and the mount 10 units
        // away, the gap shrinks to 9 then to 8.1 units, and it never reaches exactly zero. Slerp
        // does the same for rotation.
        transform.position = Vector3.Lerp(transform.position, currentMount.position, speedFactor);
        transform.rotation = Quaternion.Slerp(transform.rotation, currentMount.rotation, speedFactor);


        // Zoom lens based on movement speed.
		float movementSpeed = Vector3.Magnitude (transform.position - lastPosition);

		// Base 60 plus the scaled step, so the view widens while the camera travels and settles
		// back to 60 once it stops. For example, a 2 unit step with zoomFactor 1 gives 62.
		cameraComp.fieldOfView = 60 + (movementSpeed * zoomFactor);

		// Recorded after the move, so the next frame's difference is exactly that frame's step.
		lastPosition = transform.position;

        checkbuttonCanvas();

        // GetKeyDown fires once per press. GM and the panels keep their current values after the
        // delete. levelUpMagnet, levelUpDouble and Select reread GemKey, so afterwards they see 0
        // gems even while the label shows the old count.
        if(Input.GetKeyDown(resetPrefs))
        {
            PlayerPrefs.DeleteAll();
        }
        // GetKey is true on every frame the key is held, so the gems grow by 10 per frame: 30
        // frames add 300. The total is built from the saved value rather than GM.gems, and then
        // written to both.
        if(Input.GetKey(moreCoins))
        {
            GM.gems = PlayerPrefs.GetInt("GemKey") + 10;
            PlayerPrefs.SetInt("GemKey", GM.gems);
        }
    }

    /// <summary>
    /// Shows the panel raised when a purchase or selection does nothing. cancelPoor hides it again.
    /// </summary>
    public void openPoor()
    {
        poorCanvas.alpha = 1f;
        poorCanvas.interactable = true;
        poorCanvas.blocksRaycasts = true;
    }
    /// <summary>
    /// Rereads gems and level from PlayerPrefs so the purchase works from saved state. The checks
    /// run from the highest level down, so one call raises at most one level. At level 2, only the
    /// level == 2 check passes and sets level 3, and the level == 1 check after it then fails. In
    /// ascending order, a level 1 call with enough gems would climb several levels at once.
    /// </summary>
    public void levelUpMagnet()
    {
        GM.gems = PlayerPrefs.GetInt("GemKey");
        GM.magnetLevel = PlayerPrefs.GetInt("magnetLevel", 1);

        bool upgraded = false;

        if(GM.gems >= GM.level6price && GM.magnetLevel == 5)
        {
            GM.gems = GM.gems - GM.level6price;
            GM.magnetLevel = 6;
            PlayerPrefs.SetInt("magnetLevel", GM.magnetLevel);
            upgraded = true;
        }
        if(GM.gems >= GM.level5price && GM.magnetLevel == 4)
        {
            GM.gems = GM.gems - GM.level5price;
            GM.magnetLevel = 5;
            PlayerPrefs.SetInt("magnetLevel", GM.magnetLevel);
            upgraded = true;
        }
        if(GM.gems >= GM.level4price && GM.magnetLevel == 3)
        {
            GM.gems = GM.gems - GM.level4price;
            GM.magnetLevel = 4;
            PlayerPrefs.SetInt("magnetLevel", GM.magnetLevel);
            upgraded = true;
        }
        if(GM.gems >= GM.level3price && GM.magnetLevel == 2)
        {
            GM.gems = GM.gems - GM.level3price;
            GM.magnetLevel = 3;
            PlayerPrefs.SetInt("magnetLevel", GM.magnetLevel);
            upgraded = true;
        }
        if(GM.gems >= GM.level2price && GM.magnetLevel == 1)
        {
            GM.gems = GM.gems - GM.level2price;
            GM.magnetLevel = 2;
            PlayerPrefs.SetInt("magnetLevel", GM.magnetLevel);
            upgraded = true;
        }
        // Reached both when the gems fall short and when the level is already 6, since no check
        // matches level 6.
        if(upgraded == false)
        {
            openPoor();
        }

        // Redrawn from the new level, for example 0.2 after moving from level 1 to 2.
        magnetLevelImage.fillAmount = (GM.magnetLevel-1) * 0.2f;

        // Gems are saved even when unchanged. checkPrices then moves the price label on to the
        // next level's cost.
        PlayerPrefs.SetInt("GemKey", GM.gems);
        checkPrices();
    }
    public void cancelPoor()
    {
        poorCanvas.alpha = 0f;
        poorCanvas.interactable = false;
        poorCanvas.blocksRaycasts = false;
    }
    /// <summary>
    /// Closes the panel and switches straight to the purchase tab.
    /// </summary>
    public void shopPoor()
    {
        cancelPoor();
        ClickSection3();
    }

    /// <summary>
    /// Mirrors levelUpMagnet with the doubleLevel key. It uses the same level2price to level6price
    /// table, so both upgrades cost the same at each level.
    /// </summary>
    public void levelUpDouble()
    {

        GM.gems = PlayerPrefs.GetInt("GemKey");
        GM.doubleLevel = PlayerPrefs.GetInt("doubleLevel", 1);

        bool upgraded = false;

        if(GM.gems >= GM.level6price && GM.doubleLevel == 5)
        {
            GM.gems = GM.gems - GM.level6price;
            GM.doubleLevel = 6;
            PlayerPrefs.SetInt("doubleLevel", GM.doubleLevel);
            upgraded = true;
        }
        if(GM.gems >= GM.level5price && GM.doubleLevel == 4)
        {
            GM.gems = GM.gems - GM.level5price;
            GM.doubleLevel = 5;
            PlayerPrefs.SetInt("doubleLevel", GM.doubleLevel);
            upgraded = true;
        }
        if(GM.gems >= GM.level4price && GM.doubleLevel == 3)
        {
            GM.gems = GM.gems - GM.level4price;
            GM.doubleLevel = 4;
            PlayerPrefs.SetInt("doubleLevel", GM.doubleLevel);
            upgraded = true;
        }
        if(GM.gems >= GM.level3price && GM.doubleLevel == 2)
        {
            GM.gems = GM.gems - GM.level3price;
            GM.doubleLevel = 3;
            PlayerPrefs.SetInt("doubleLevel", GM.doubleLevel);
            upgraded = true;
        }
        if(GM.gems >= GM.level2price && GM.doubleLevel == 1)
        {
            GM.gems = GM.gems - GM.level2price;
            GM.doubleLevel = 2;
            PlayerPrefs.SetInt("doubleLevel", GM.doubleLevel);
            upgraded = true;
        }
        if(upgraded == false)
        {
            openPoor();
        }

        doubleLevelImage.fillAmount = (GM.doubleLevel-1) * 0.2f;

        PlayerPrefs.SetInt("GemKey", GM.gems);
        checkPrices();
    }
    /// <summary>
    /// Rereads gems, then handles the viewed character. An unlocked character is just selected. A
    /// locked one is bought and selected if the gems cover its price. The unlocked check for each
    /// number runs before its purchase check, so a purchase in the same call cannot trigger the
    /// select branch. Character 1 has only the unlocked branch, so a locked character 1 opens the
    /// poor panel.
    /// </summary>
    public void Select()
    {
        GM.gems = PlayerPrefs.GetInt("GemKey");

        bool couldSet = false;
        
        if(viewCharacter == 1 && GM.character1Unlocked == 1)
        {
            GM.characterSelected = viewCharacter;
            PlayerPrefs.SetInt("CharacterKey", viewCharacter);
            couldSet = true;
        }
        if(viewCharacter == 2 && GM.character2Unlocked == 1)
        {
            GM.characterSelected = viewCharacter;
            PlayerPrefs.SetInt("CharacterKey", viewCharacter);
            couldSet = true;
        }
        // Buying sets the flag and selection in GM and saves both keys, but the deducted gems
        // reach PlayerPrefs only at the end of the method.
        if(viewCharacter == 2 && GM.character2Unlocked == 0 && GM.gems >= GM.character2Price)
        {
            GM.gems = GM.gems - GM.character2Price;      
            GM.characterSelected = 2;      
            GM.character2Unlocked = 1;   
            PlayerPrefs.SetInt("C2Un", GM.character2Unlocked);
            PlayerPrefs.SetInt("CharacterKey", viewCharacter);
            couldSet = true;
        }
        if(viewCharacter == 3 && GM.character3Unlocked == 1)
        {
            GM.characterSelected = viewCharacter;
            PlayerPrefs.SetInt("CharacterKey", viewCharacter);
            couldSet = true;
        }
        if(viewCharacter == 3 && GM.character3Unlocked == 0 && GM.gems >= GM.character3Price)
        {
            GM.gems = GM.gems - GM.character3Price;  
            GM.characterSelected = 3;
            GM.character3Unlocked = 1;      
            PlayerPrefs.SetInt("C3Un", GM.character3Unlocked);
            PlayerPrefs.SetInt("CharacterKey", viewCharacter);
            couldSet = true;
        }
        if(viewCharacter == 4 && GM.character4Unlocked == 1)
        {
            GM.characterSelected = viewCharacter;
            PlayerPrefs.SetInt("CharacterKey", viewCharacter);
            couldSet = true;
        }
        if(viewCharacter == 4 && GM.character4Unlocked == 0 && GM.gems >= GM.character4Price)
        {
            GM.gems = GM.gems - GM.character4Price;     
            GM.characterSelected = 4;       
            GM.character4Unlocked = 1;    
            PlayerPrefs.SetInt("C4Un", GM.character4Unlocked);    
            PlayerPrefs.SetInt("CharacterKey", viewCharacter);
            couldSet = true;
        }
        if(viewCharacter == 5 && GM.character5Unlocked == 1)
        {
            GM.characterSelected = viewCharacter;
            PlayerPrefs.SetInt("CharacterKey", viewCharacter);
            couldSet = true;
        }
        if(viewCharacter == 5 && GM.character5Unlocked == 0 && GM.gems >= GM.character5Price)
        {
            GM.gems = GM.gems - GM.character5Price; 
            GM.characterSelected = 5;        
            GM.character5Unlocked = 1;
            PlayerPrefs.SetInt("C5Un", GM.character5Unlocked);   
            PlayerPrefs.SetInt("CharacterKey", viewCharacter);
            couldSet = true;
        }
        if(viewCharacter == 6 && GM.character6Unlocked == 1)
        {
            GM.characterSelected = viewCharacter;
            PlayerPrefs.SetInt("CharacterKey", viewCharacter);
            couldSet = true;
        }
        if(viewCharacter == 6 && GM.character6Unlocked == 0 && GM.gems >= GM.character6Price)
        {
            GM.gems = GM.gems - GM.character6Price; 
            GM.characterSelected = 6;        
            GM.character6Unlocked = 1;      
            PlayerPrefs.SetInt("C6Un", GM.character6Unlocked); 
            PlayerPrefs.SetInt("CharacterKey", viewCharacter);
            couldSet = true;
        }
        if(viewCharacter == 7 && GM.character7Unlocked == 1)
        {
            GM.characterSelected = viewCharacter;
            PlayerPrefs.SetInt("CharacterKey", viewCharacter);
            couldSet = true;
        }
        if(viewCharacter == 7 && GM.character7Unlocked == 0 && GM.gems >= GM.character7Price)
        {
            GM.gems = GM.gems - GM.character7Price; 
            GM.characterSelected = 7;        
            GM.character7Unlocked = 1;      
            PlayerPrefs.SetInt("C7Un", GM.character7Unlocked); 
            PlayerPrefs.SetInt("CharacterKey", viewCharacter);
            couldSet = true;
        }
        if(viewCharacter == 8 && GM.character8Unlocked == 1)
        {
            GM.characterSelected = viewCharacter;
            PlayerPrefs.SetInt("CharacterKey", viewCharacter);
            couldSet = true;
        }
        if(viewCharacter == 8 && GM.character8Unlocked == 0 && GM.gems >= GM.character8Price)
        {
            GM.gems = GM.gems - GM.character8Price; 
            GM.characterSelected = 8;        
            GM.character8Unlocked = 1;    
            PlayerPrefs.SetInt("C8Un", GM.character8Unlocked);   
            PlayerPrefs.SetInt("CharacterKey", viewCharacter);
            couldSet = true;
        }
        // couldSet stays false when the character is locked and too expensive, or when
        // viewCharacter matches no branch.
        if(couldSet == false)
        {
            openPoor();
        }
        // Saves the possibly reduced gem count. On a plain selection it writes back the value read
        // at the start.
        PlayerPrefs.SetInt("GemKey", GM.gems);
    }
    /// <summary>
    /// Applies the tab at once instead of waiting for the next Update.
    /// </summary>
    public void ClickSection1()
    {
        section = 1;
        checkSection();
    }
    public void ClickSection2()
    {
        section = 2;
        checkSection();
    }
    public void ClickSection3()
    {
        section = 3;
        checkSection();
    }
    /// <summary>
    /// Stops at 6. At 6 the count stays put, and setnewMount looks up the same mount again.
    /// checkbuttonCanvas hides the Next button at 6 in any case.
    /// </summary>
    public void Next()
    {
        if(viewCharacter < 6)
        {
            viewCharacter++;
        }
        setnewMount();
        Debug.Log(viewCharacter);
    }
    /// <summary>
    /// Stops at 1, matching the hidden Previous button at 1.
    /// </summary>
    public void Previous()
    {
        if(viewCharacter > 1)
        {
            viewCharacter--;
        }
            setnewMount();
            Debug.Log(viewCharacter);
    }
    /// <summary>
    /// GameObject.Find matches active objects by name, so each "mountyN" used here must exist and
    /// be active. For a number outside 1 to 8, currentMount is left unchanged.
    /// </summary>
    public void setnewMount()
    {
        if(viewCharacter == 1)
        {
            currentMount = GameObject.Find("mounty1").transform;
        }
        if(viewCharacter == 2)
        {
           currentMount = GameObject.Find("mounty2").transform; 
        }

        if(viewCharacter == 3)
        {
           currentMount = GameObject.Find("mounty3").transform; 

        }
        if(viewCharacter == 4)
        {
           currentMount = GameObject.Find("mounty4").transform; 

        }
        if(viewCharacter == 5)
        {
           currentMount = GameObject.Find("mounty5").transform; 

        }
        if(viewCharacter == 6)
        {
           currentMount = GameObject.Find("mounty6").transform; 

        }
        if(viewCharacter == 7)
        {
           currentMount = GameObject.Find("mounty7").transform; 

        }
        if(viewCharacter == 8)
        {
           currentMount = GameObject.Find("mounty8").transform; 

        }


    }
    /// <summary>
    /// Mirrors the bounds in Next and Previous: Next is hidden at 6 and Previous at 1. Other values
    /// show Next, and only values above 1 show Previous.
    /// </summary>
    public void checkbuttonCanvas()
    {
        if(viewCharacter == 6)
        {
            nextCanvas.alpha = 0f;
            nextCanvas.interactable = false;
            nextCanvas.blocksRaycasts = false;
        }
        else
        {
            nextCanvas.alpha = 1f;
            nextCanvas.interactable = true;
            nextCanvas.blocksRaycasts = true;
        }

        if(viewCharacter == 1)
        {
            previousCanvas.alpha = 0f;
            previousCanvas.interactable = false;
            previousCanvas.blocksRaycasts = false;
        }
        if(viewCharacter > 1)
        {
            previousCanvas.alpha = 1f;
            previousCanvas.interactable = true;
            previousCanvas.blocksRaycasts = true;
        }
    }
    /// <summary>
    /// Shows exactly one of the three canvases for sections 1 to 3, and turns on the shop scroll
    /// only in section 3. While canvasManager.shopTime is true, blur is off for section 1 and on
    /// for 2 and 3. Because Update calls this every frame, that blur state is forced again each
    /// frame.
    /// </summary>
    void checkSection()
    {
        if(section == 1)
        {
            shopScroll.SetActive(false);
            characterSelectionCanvas.alpha = 1f;
            characterSelectionCanvas.interactable = true;
            characterSelectionCanvas.blocksRaycasts = true;
            powerupCanvas.alpha = 0f;
            powerupCanvas.interactable = false;
            powerupCanvas.blocksRaycasts = false;
            purchaseCanvas.alpha = 0f;
            purchaseCanvas.interactable = false;
            purchaseCanvas.blocksRaycasts = false;
            if(canvasManager.shopTime == true)
            {
                publicCanvasManager.blurCamera.enabled = false;
            }
        }

        if(section == 2)
        {
            shopScroll.SetActive(false);
            characterSelectionCanvas.alpha = 0f;
            characterSelectionCanvas.interactable = false;
            characterSelectionCanvas.blocksRaycasts = false;
            powerupCanvas.alpha = 1f;
            powerupCanvas.interactable = true;
            powerupCanvas.blocksRaycasts = true;
            purchaseCanvas.alpha = 0f;
            purchaseCanvas.interactable = false;
            purchaseCanvas.blocksRaycasts = false; 
            if(canvasManager.shopTime == true)
            {
                publicCanvasManager.blurCamera.enabled = true;
            }           
        }
        if(section == 3)
        {
            shopScroll.SetActive(true);
            characterSelectionCanvas.alpha = 0f;
            characterSelectionCanvas.interactable = false;
            characterSelectionCanvas.blocksRaycasts = false;
            powerupCanvas.alpha = 0f;
            powerupCanvas.interactable = false;
            powerupCanvas.blocksRaycasts = false;
            purchaseCanvas.alpha = 1f;
            purchaseCanvas.interactable = true;
            purchaseCanvas.blocksRaycasts = true;
            if(canvasManager.shopTime == true)
            {
                publicCanvasManager.blurCamera.enabled = true;
            }
        }
    }
    /// <summary>
    /// Each label shows the cost of the next level: level N shows the price for level N + 1, so
    /// magnetLevel 3 shows level4price. At level 6 the price text and button objects are
    /// deactivated and the full label is shown. The lower levels set text and hide the full label,
    /// but do not reactivate those objects.
    /// </summary>
    public void checkPrices()
    {
        if(GM.magnetLevel == 1)
        {
            magnetPriceText.text = GM.level2price.ToString();
            magnetButton.GetComponentInChildren<Text>().text = "Buy";
            magnetFull.gameObject.SetActive(false);
        }
        if(GM.magnetLevel == 2)
        {
            magnetPriceText.text = GM.level3price.ToString();
            magnetButton.GetComponentInChildren<Text>().text = "Buy";
            magnetFull.gameObject.SetActive(false);
        }
        if(GM.magnetLevel == 3)
        {
            magnetPriceText.text = GM.level4price.ToString();
            magnetButton.GetComponentInChildren<Text>().text = "Buy";
            magnetFull.gameObject.SetActive(false);
        }
        if(GM.magnetLevel == 4)
        {
            magnetPriceText.text = GM.level5price.ToString();
            magnetButton.GetComponentInChildren<Text>().text = "Buy";
            magnetFull.gameObject.SetActive(false);
        }
        if(GM.magnetLevel == 5)
        {
            magnetPriceText.text = GM.level6price.ToString();
            magnetButton.GetComponentInChildren<Text>().text = "Buy";
            magnetFull.gameObject.SetActive(false);
        }
        if(GM.magnetLevel == 6)
        {
            magnetPriceText.gameObject.SetActive(false);
            magnetButton.gameObject.SetActive(false);
            magnetFull.gameObject.SetActive(true);
        }

        // Same mapping as the magnet block, applied to doubleLevel with the shared price table.
        if(GM.doubleLevel == 1)
        {
            doublePriceText.text = GM.level2price.ToString();
            doubleButton.GetComponentInChildren<Text>().text = "Buy";
            doubleFull.gameObject.SetActive(false);
        }
        if(GM.doubleLevel == 2)
        {
            doublePriceText.text = GM.level3price.ToString();
            doubleButton.GetComponentInChildren<Text>().text = "Buy";
            doubleFull.gameObject.SetActive(false);
        }
        if(GM.doubleLevel == 3)
        {
            doublePriceText.text = GM.level4price.ToString();
            doubleButton.GetComponentInChildren<Text>().text = "Buy";
            doubleFull.gameObject.SetActive(false);
        }
        if(GM.doubleLevel == 4)
        {
            doublePriceText.text = GM.level5price.ToString();
            doubleButton.GetComponentInChildren<Text>().text = "Buy";
            doubleFull.gameObject.SetActive(false);
        }
        if(GM.doubleLevel == 5)
        {
            doublePriceText.text = GM.level6price.ToString();
            doubleButton.GetComponentInChildren<Text>().text = "Buy";
            doubleFull.gameObject.SetActive(false);
        }
        if(GM.doubleLevel == 6)
        {
            doublePriceText.gameObject.SetActive(false);
            doubleButton.gameObject.SetActive(false);           
            doubleFull.gameObject.SetActive(true);
        }
    }
}
