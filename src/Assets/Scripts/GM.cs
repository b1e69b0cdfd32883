using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;



public class GM : MonoBehaviour
{
    // variables related to the char controller script
    public static float xchar;
    public static float ychar;
    public static float zchar;
    public static float xrot;
    public static float yrot;
    public static float zrot;
    public static float xcam;
    public static float ycam;
    public static float zcam;
    public static float horizVel;
    public static float globalSpeed;
    public static float boostSpeed=13;
    public static bool mainMenu=true;
    public static float gameSpeed;
    public static bool gameStart=false;
    public static bool tempgameOver=false;
    public static bool gameOver=false;
    public static bool extralife=false;
    public static bool revived=false;
    public static int gameState; 
    public static bool immunity=false;   /// Tells if the game character is inmune or not
    public static bool gameActive=false;  /// Tells if the game has started
    public static bool boosting;
    public static int lane;
    public static int reviveCost=200;

    // array of tiles
    public GameObject[] tilePrefabs;
    private float tileLength = 84;
    public static Transform playerTransform;
    private float safeZone = 90;
    private int tilesonScreen = 2;
    private float spawnZ;
    public int totalTiles;
    private int lastPrefabIndex = 0;
    public static int randomStartScene;

    // list of active tiles
    private List<GameObject> activeTiles;

    // variables related to character's UI
    public static bool paused;
    public static float score;
    public static float highscore;
    public static float thirst=1;
    public static bool musicActivated;

    // variables related to gems 
    public static int gems;
    public static int gemsSession;
    public static float timeSession;

    // variables for game over session and records
    public static int coins;
    public static float jumpedObstacle;
    public static float slidedObstacle;
    public static bool collided;

    
    // powerups 
    public static bool magnetPowerActivated;
    public static bool doublePowerActivated;
    public static bool helmetPowerActivated;
    public static float magnetTime;
    public static float doubleTime;
    public static float helmetTime=7;
    public static int activePowerups=0;


    // add magnet and double gem levels saved in PlayerPrefs
    public static int magnetLevel=1;
    public static int doubleLevel=1;
    public static int level2price=500;
    public static int level3price=1000;
    public static int level4price=2500;
    public static int level5price=5000;
    public static int level6price=10000;



    // variable store character purchased or unlocked

    public static int character1Unlocked=0;
    public static int character2Unlocked=0;
    public static int character3Unlocked=0;
    public static int character4Unlocked=0;
    public static int character5Unlocked=0;
    public static int character6Unlocked=0;
    public static int character7Unlocked=0;
    public static int character8Unlocked=0;

    public static int character2Price=0;
    public static int character3Price=1000;
    public static int character4Price=2500;
    public static int character5Price=5000;
    public static int character6Price=10000;
    public static int character7Price=10000;
    public static int character8Price=10000;


    // variables about the skins
    public static int skinSelected;

    // variables about the character
    public static int characterSelected;

    // Publics 

    public Transform leftLane;
    public Transform rightLane;
    public Transform middleLane;
    public float xAxisBendSize;
    public float yAxisBendSize;
    // zero keeps the default bend, 1 is to move it down, and 2 is to move it up
    public int bendPos = 0;
    // the speed at which the track goes up and down
    public float slowDown;

    // time that has passed
    public float timeElapsed = 0;

    // lock for newBend coroutine to stop spawning too many coroutines
    bool locked = false;

    bool isPaused=false;

    int tileNumber;
    public static int passedTutorial;
    VacuumShaders.CurvedWorld.CurvedWorld_Controller curveController;





    void Start(){

        passedTutorial = PlayerPrefs.GetInt("passedTutorial",0);
        Debug.Log("Passed tutorial "+passedTutorial);
        // Integer Range gives 0 to 4, the first tile after the tutorial; index 10 is where the
        // tutorial tiles start.
        if(passedTutorial==1){tileNumber = Random.Range(0, 5);}
        else{tileNumber = 10;}
        // Statics outlive a scene reload, so each run resets them here.
        activePowerups=0;
        thirst=1;
        horizVel=0;
        
        score=0;
        gemsSession=0;
        timeSession=0;

        // tile spawner

        spawnZ = 35.2f;
        lastPrefabIndex = 0;


        // Make track bend by default
        xAxisBendSize = -4;
        yAxisBendSize = 3;
        
        //game state variables
        mainMenu=true;
        gameStart=false;
        gameOver=false;
        tempgameOver=false;
        revived=false;
        immunity=false;
        gameActive=false;
        magnetPowerActivated=false;
        doublePowerActivated=false;

        //create a list of the active tiles
        activeTiles = new List<GameObject>();

    }

    public void startGame()
    {
        for(int i=0; i<tilesonScreen;i++){
            if(i==0){    
                spawnTile(tileNumber);
            }else{
                spawnTile(tileNumber);
            }
        }
    }
    
    void FixedUpdate(){

        // move the global values
        if (VacuumShaders.CurvedWorld.CurvedWorld_Controller.get != null)
        {
            VacuumShaders.CurvedWorld.CurvedWorld_Controller.get._V_CW_Bend_X = xAxisBendSize;
            VacuumShaders.CurvedWorld.CurvedWorld_Controller.get._V_CW_Bend_Y = yAxisBendSize;
        }
        timeElapsed += Time.deltaTime;

        // if game has started and newBend is no longer running, run it again
        if (gameStart && !locked && !gameOver)
        {
            StartCoroutine("newBend");
            locked = true;
        }

        if (gameStart && !gameOver && gameActive)
        {
            // check which bend position it is in, and update moving towards that position if needed
            if (bendPos == 0){

                xAxisBendSize = -4;
                yAxisBendSize = 3;
            }
            if (bendPos == 1)
            {
                // The Lerp factor is clamped to 1, so a large slowDown snaps straight to the
                // target, and zero freezes the bend.
                xAxisBendSize = Mathf.Lerp(xAxisBendSize, -4, Time.deltaTime * slowDown);
                yAxisBendSize = Mathf.Lerp(yAxisBendSize, -3, Time.deltaTime * slowDown);
            }

            if (bendPos == 2)
            {
                xAxisBendSize = Mathf.Lerp(xAxisBendSize, -4, Time.deltaTime * slowDown) ;
                yAxisBendSize = Mathf.Lerp(yAxisBendSize, 3, Time.deltaTime * slowDown); 
            }
           

        }

    }
       
    void Update(){

       
        // If user is running and not paused, record the score
        if ( (gameStart && !gameOver && !tempgameOver) || (gameStart && !tempgameOver) || (gameStart && !gameOver && revived) ){ 
            if(paused==false){
                // Score follows forward distance; zchar 300 gives 20. While paused it keeps its
                // last value.
                score=zchar/15f;
                }else{
                    score+=0;
                }
        }
        if(canvasManager.shopTime==false && gameActive==true){
            // Spawning before deleting keeps the list non-empty when index 0 is removed. With
            // spawnZ at 203.2 after startGame, a new tile is needed once the player passes z 125.2
            // (203.2 - 2*84 + 90).
            if(playerTransform.position.z-safeZone > (spawnZ-tilesonScreen*tileLength)){
                spawnTile(tileNumber);
                deleteTile();
            }
        }
    }

    // coroutine for spawning a new bend and waiting some amount of time
    IEnumerator newBend()
    {
        // sets to a new random bend
        newBendFunction();
        // wait until next bend
        yield return new WaitForSeconds(10);
        locked = false;
    }

    // function for setting bendPos to a random number 
    public void newBendFunction()
    {
        // The int Range excludes the upper bound, so this yields only 1 or 2 and never returns to
        // the flat default 0.
        bendPos = Random.Range(1, 3);
    }


    private void spawnTile(int prefabIndex = -1){
        
        //Spawn a tile from prefab. 
        //If we didn't specify a specific tile, a random one is generated
        GameObject go;

        // With no saved key this reads 0, the tutorial path.
        passedTutorial = PlayerPrefs.GetInt("passedTutorial");
        // Before the tutorial is passed, tiles run from tileNumber 10 and wrap to 0 past the last
        // prefab. Afterwards the last two prefabs are skipped: with totalTiles 12, indices 0 to 9
        // repeat.
        if(passedTutorial==0 && tileNumber>totalTiles-1){
            tileNumber=0;
        }
        if(passedTutorial==1 && tileNumber>totalTiles-3){
            tileNumber=0;
        }

        // Any other prefabIndex is ignored and the running tileNumber is used, so the tile order
        // is sequential.
        if(prefabIndex == -1){
            go = Instantiate(tilePrefabs[RandomPrefabIndex()]);
        }else{
            go = Instantiate(tilePrefabs[tileNumber]);
        }
        
        go.transform.SetParent(transform);
        
        //Reposition the spawned tile so that its end are together
        go.transform.position = Vector3.forward * spawnZ;
        // Each tile is placed one tileLength after the last, so 35.2 becomes 119.2, then 203.2.
        spawnZ+=tileLength;
        
        //add the game object to the list
        activeTiles.Add(go);
        
        tileNumber++;

    }

    private void deleteTile(){
        
        //Setting inactive instead of destroying tile temporarily before creative instantiate method
        activeTiles[0].SetActive(false);
        //remove the tile from the game from list

        activeTiles.RemoveAt(0);
        
    }

   

    //Random tile pickup
    private int RandomPrefabIndex(){

        // Guards the retry loop, which would never end with one prefab.
        if(tilePrefabs.Length <= 1){
            return 0;
        }
        
        int randomIndex = lastPrefabIndex;
        // Never returns the previous index twice in a row; because lastPrefabIndex starts at 0,
        // the first pick is never 0 when there are several prefabs.
        while(randomIndex == lastPrefabIndex){
            randomIndex = Random.Range(0, tilePrefabs.Length);
        }
        
        lastPrefabIndex = randomIndex;
        return randomIndex;
    }


    void OnApplicationQuit()
    {
        // The next launch reads gameStateKey as 0.
        PlayerPrefs.SetInt("gameStateKey", 0);
        Debug.Log("Application ending after " + Time.time + " seconds and gameStateKey is " + PlayerPrefs.GetInt("gameStateKey"));
    }

    // for OnPause and pause text UI
    void OnGUI() {        
        if (isPaused == true) {
            GUI.Label (new Rect (100, 100, 50, 30), "Game paused");
        }
    }

    void OnApplicationFocus(bool hasFocus) {
        isPaused = !hasFocus;
    }

    void OnApplicationPause(bool pauseStatus) {
        isPaused = pauseStatus;
    }

}
