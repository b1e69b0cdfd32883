using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class characterControls : MonoBehaviour
{
    public Swiper swipeControls;
    public static Animator anim;
    public KeyCode moveL;
    public KeyCode moveR;
    public KeyCode moveU;
    public KeyCode moveD;
    public KeyCode startbutton;
    public KeyCode extraLifebutton;
    public Transform cubeDeleter;
    public static float leftrightVel;
    public float jumpSpeed; /// variable for how powerful the jump should be
    public bool controlLocked;
    public static bool thirstLocked;
    public Rigidbody rb; /// rigidbody
    public Transform gemExplosion;
    public ParticleSystem boostParticles;
    public ParticleSystem dirtParticles;
    public GameObject blobShadow;
    private GM publicGM;
    private scoreScaler publicScoreScaler;
    private thirstScaler publicThirstScaler;
    private musicManager publicMusicManager;
    private arrowScript publicArrow;
    private float currentx;
    public bool grounded; /// grounded or not
    public string jumpControlLocked = "n";
    public string slideControlLocked = "n";
    public int laneNum = 2;
    public bool deleterLocked;
    private bool blinkLocked;
    private bool jumpCollided;
    private bool slideCollided;

    public CapsuleCollider capsule;
    public BoxCollider box;

    public Component[] skinMeshes;

    void Start(){

        GM.globalSpeed=0;
        GM.gameSpeed=0;
        GM.gameOver=false;
        GM.gameActive=false;
        GM.gameStart=false;
        GM.extralife=false;
        GM.revived=false;
        GM.gemsSession=0;
        GM.timeSession=0;
        GM.jumpedObstacle=0;
        GM.slidedObstacle=0;
        GM.boosting=false;
        GM.doublePowerActivated=false;
        GM.magnetPowerActivated=false;
        GM.thirst=1;
        thirstLocked=false;
        GM.paused=false;
        GM.collided=false;
        skinMeshes = GetComponentsInChildren<SkinnedMeshRenderer>();
        rb = GetComponent<Rigidbody>(); /// define what rigidbody is
        publicGM = FindObjectOfType<GM>();
        publicScoreScaler = FindObjectOfType<scoreScaler>();
        publicThirstScaler = FindObjectOfType<thirstScaler>();
        publicMusicManager = FindObjectOfType<musicManager>();
        publicArrow = FindObjectOfType<arrowScript>();
        anim=GetComponent<Animator>();
        boostParticles.Stop();
        dirtParticles.Stop();
        jumpSpeed=0;
        anim.SetBool("extraLife",false);
        anim.SetBool("gameOver",false);
        anim.SetBool("revived",false);
        anim.SetBool("gameStarted",false);
        anim.SetBool("levelSuccessBool",false);
        anim.SetBool("set",false);
        laneNum=2;          
        currentx=publicGM.middleLane.position.x;
    }
    // I used FixedUpdate because according to the documentation it is called EVERY FIXED FRAMERATE FRAME when the MonoBehavior is enabled
    void FixedUpdate(){        

            if(GM.thirst<0.01 && !thirstLocked){
                // always when game enters game over phase 
                if(GM.tempgameOver){
                    GM.gameOver=true;
                }
                
                if(!GM.tempgameOver){
                    GM.tempgameOver=true;    
                }                    
                GM.gameActive=false;
                GM.gameSpeed=0;
                StartCoroutine(lockThirst());
                thirstLocked=true;
            }            

            // Primero se verifica si el juego acaba de empezar
            if(GM.gameStart && !GM.paused && !GM.tempgameOver && !objectivesManager.levelSuccess && GM.gameActive){             
                anim.SetBool("gameStarted",true);
            }

            // Metodo para darle inicio al juego   Displacement of gameObject according to time and velocity  
            if(GM.gameActive && !objectivesManager.levelSuccess){
                if(!GM.boosting && GM.gameSpeed<16f){
                    GM.gameSpeed=GM.globalSpeed;
                    GM.globalSpeed+=0.001f;
                }
                if(GM.boosting){
                    GM.gameSpeed=GM.boostSpeed;
                }
                blobShadow.SetActive(true);
                GM.timeSession+=Time.deltaTime;
                if(GM.thirst>0)  
                    GM.thirst-=0.002f;
                
            }else{
                blobShadow.SetActive(false);
            }

            // Assignment of variables to keep position from x and y axis when switching between lanes: This is because we need to add an option to take the time character took to turn while switching lanes
            GM.xchar=transform.position.x;
            GM.ychar=transform.position.y;
            GM.zchar=transform.position.z;

            GM.xrot=transform.rotation.x;
            GM.yrot=transform.rotation.y;
            GM.zrot=transform.rotation.z;

            transform.Translate(new Vector3(0,0,GM.gameSpeed*Time.deltaTime));

            GM.xchar=Mathf.Lerp(transform.position.x,currentx,Time.deltaTime*6);
            transform.position=new Vector3(GM.xchar,transform.position.y,transform.position.z);


    }


    IEnumerator lockThirst(){
        anim.SetTrigger("thirsty");
        yield return new WaitForSeconds(0.01f);
    }

    // Blink coroutine to create immunity with effect
    IEnumerator blink(){
        foreach (SkinnedMeshRenderer skin in skinMeshes){
            skin.enabled = false;
        }

        yield return new WaitForSeconds(0.2f);

        foreach (SkinnedMeshRenderer skin in skinMeshes){
            skin.enabled = true;
        }

        yield return new WaitForSeconds(0.2f);

        blinkLocked=false;
    }
    
    void Update(){      

        // Blink
        if(GM.immunity && !blinkLocked && !objectivesManager.levelSuccess){
            StartCoroutine("blink");
            blinkLocked=true;
        }

        if(grounded && slideControlLocked=="n"){
                capsule.enabled=true;
                box.enabled=false;
        }

        // When player loses with an extra life, the game has not started or level has ended, the game speed goes zero and Stop coroutines that may break in this context
        if((GM.gameOver && GM.extralife) || (!GM.gameStart || objectivesManager.levelSuccess)){
        StopCoroutine("stopJump");
        StopCoroutine("stopLeft");
        StopCoroutine("stopRight");
        StopCoroutine("stopSliding");
        GM.gameSpeed=0;
        }

        // Input for keyboard and collider enabling and disabling
            if(!objectivesManager.levelSuccess && !GM.gameOver && GM.gameStart && GM.gameActive){

                if((Input.GetKeyUp(moveU) || swipeControls.SwipeUp)  && grounded && jumpControlLocked=="n"){
                    rb.velocity=Vector3.zero; //Set Rigidbody to Zero so the jump is always the same (I was having problems when the character was already jumping and a gem appeared and I modified the velocity by getting it)
                    anim.SetBool("duringJump", true);
                    anim.SetBool("duringSlide", false);
                    anim.SetBool("doingRight", false);
                    anim.SetBool("doingLeft", false);
                    rb.AddForce(0,350,0);
                    capsule.enabled=true;
                    box.enabled=false;
                    StartCoroutine(stopJump());
                    jumpControlLocked="y";
                    grounded=false;
                    publicMusicManager.playJumpSound();
                }

                if((Input.GetKeyDown(moveD) || swipeControls.SwipeDown) && slideControlLocked=="n"){
                    anim.SetBool("duringSlide", true);
                    rb.AddForce(0,-300,0);
                    capsule.enabled=false;
                    box.enabled=true;
                    StartCoroutine(stopSliding());
                    slideControlLocked="y";
                }

                // input for left and right if character is in left lane
                if(laneNum==1 ){
                    if((Input.GetKeyUp(moveR) || swipeControls.SwipeRight) && !controlLocked){
                        laneNum=2;
                        anim.SetBool("doingRight", true);
                        currentx=publicGM.middleLane.position.x;
                        controlLocked=true;
                        StartCoroutine(stopRight());
                    }
                }
                // input for left and right if character is in middle lane
                if(laneNum==2){
                    if((Input.GetKeyUp(moveR) || swipeControls.SwipeRight) && !controlLocked){
                        laneNum=3;
                        anim.SetBool("doingRight", true);
                        currentx=publicGM.rightLane.position.x;
                        controlLocked=true;
                        StartCoroutine(stopRight());
                    }
                    if((Input.GetKeyUp(moveL) || swipeControls.SwipeLeft) && !controlLocked){
                        laneNum=1;
                        anim.SetBool("doingLeft", true);
                        currentx=publicGM.leftLane.position.x;
                        controlLocked=true;
                        StartCoroutine(stopLeft());
                    }
                }
                // input for left and right if character is in right lane
                if(laneNum==3){
                    if((Input.GetKeyUp(moveL) || swipeControls.SwipeLeft) && !controlLocked){
                        laneNum=2;
                        anim.SetBool("doingLeft", true);
                        currentx=publicGM.middleLane.position.x;
                        controlLocked=true;
                        StartCoroutine(stopLeft());
                    }
                }
            }


            // If game is paused
            if(GM.paused==false){
                anim.speed=1;
            }       
            if(GM.paused==true)
            {
                GM.gameSpeed=0;
                anim.speed=0;
            }

            if(objectivesManager.levelSuccess && GM.gameStart){
                anim.SetBool("levelSuccessBool",true);
            }

    }

    private void OnCollisionEnter(Collision other) {
        if(other.gameObject.CompareTag("ground")){
            grounded=true;
            jumpControlLocked="n";
        }

        if(!GM.immunity && other.gameObject.CompareTag("lethalLow") && !GM.collided){
            GM.collided=true;
            anim.SetBool("gameOverBool",true);
            anim.SetTrigger("lowgameOverTrigger");
            GM.gameSpeed=0;
            GM.magnetPowerActivated=false;
            GM.doublePowerActivated=false;
            GM.gameActive=false;
            // always when player has an extra life so the animation is played
            if(GM.extralife){
                GM.gameOver=true;
            }
            // when player does not have an extra life so it won't be necessary for it to play lose animation
            if(!GM.extralife){
                GM.tempgameOver=true;
            }
        }
        
    }

    void OnTriggerEnter (Collider other)
    {
        // destroy object when character collides with it
        if(other.gameObject.CompareTag("trigger") && !jumpCollided){
            Destroy(other.gameObject);
            GM.jumpedObstacle++;
            jumpCollided=true;
            Debug.Log("Jumped Obstacles: "+GM.jumpedObstacle);
        }
        if(other.gameObject.CompareTag("slideTrigger") && !slideCollided){
            Destroy(other.gameObject);
            GM.slidedObstacle++;
            slideCollided=true;
            Debug.Log("Slided Obstacles: "+GM.slidedObstacle);
        }

        // game over when character collide with lethalHigh
        if(!GM.immunity ){
            if( other.gameObject.CompareTag("lethalHigh")){
                
                anim.SetBool("gameOverBool",true);
                anim.SetTrigger("topgameOverTrigger");
                GM.gameSpeed=0;
                GM.magnetPowerActivated=false;
                GM.doublePowerActivated=false;
                GM.gameActive=false;            
                // always when player has an extra life so the animation is played
                if(GM.extralife){
                    GM.gameOver=true;
                }
                // when player does not have an extra life so it won't be necessary for it to play lose animation
                if(!GM.extralife){
                    GM.tempgameOver=true;
                }


            }
            // game over when character collide with lethalLow
            if( other.gameObject.CompareTag("lethalLow")){
                
                    anim.SetBool("gameOverBool",true);
                    anim.SetTrigger("lowgameOverTrigger");
                    GM.gameSpeed=0;
                    GM.magnetPowerActivated=false;
                    GM.doublePowerActivated=false;
                    GM.gameActive=false;            
                    // always when player has an extra life so the animation is played
                    if(GM.extralife){
                        GM.gameOver=true;
                    }
                    // when player does not have an extra life so it won't be necessary for it to play lose animation
                    if(!GM.extralife){
                        GM.tempgameOver=true;
                    }
            }
        
        }

        if(other.gameObject.CompareTag("gem"))
        {
            publicScoreScaler.go();
            publicThirstScaler.scaleAnim.SetTrigger("go");
            publicMusicManager.playCoinSound();
            Instantiate(gemExplosion, other.transform.position, other.transform.rotation);
            Destroy(other.gameObject);
            GM.gems=PlayerPrefs.GetInt("GemKey");
            // Add gems according to double power is activated or not
            if(GM.doublePowerActivated==false){
                GM.gems+=1;
                GM.gemsSession+=1;
                if(GM.thirst<=0.95)
                    GM.thirst+=0.05f;
            }
            if(GM.doublePowerActivated==true){
                GM.gems+=2;
                GM.gemsSession+=2;
                if(GM.thirst<=0.95)
                    GM.thirst+=0.1f;
            }
            PlayerPrefs.SetInt("GemKey",GM.gems);
        }

        if (other.gameObject.CompareTag("magnet"))
        {
            Destroy(other.gameObject);
            canvasManager.checkPowerupLevels();
            GM.magnetPowerActivated=true;
            publicMusicManager.playPowerupSound();
        }

        if (other.gameObject.CompareTag("boost"))
        {
            GM.boosting=true;
            Destroy(other.gameObject);
            publicMusicManager.playPowerupSound();
            boostParticles.Play();
            StartCoroutine(stopBoost());
        }

        if (other.gameObject.CompareTag("double"))
        {
            Destroy(other.gameObject);
            canvasManager.checkPowerupLevels();
            publicMusicManager.playPowerupSound();
            GM.doublePowerActivated=true;
        }
        if (other.gameObject.CompareTag("arrowUp"))
        {
            publicArrow.up();
        }
        if (other.gameObject.CompareTag("arrowDown"))
        {
            publicArrow.down();
        }
        if (other.gameObject.CompareTag("arrowLeft"))
        {
            publicArrow.left();
        }
        if (other.gameObject.CompareTag("arrowRight"))
        {
            publicArrow.right();
        }
        if (other.gameObject.CompareTag("tutorialFinished"))
        {
            PlayerPrefs.SetInt("passedTutorial",1);
        }
    }

    // Coroutine to end boost activation
    IEnumerator stopBoost(){
        yield return new WaitForSeconds(1f);
        boostParticles.Stop();
        GM.boosting=false;
    }


    // Coroutine for going back to lane speed after going right or left
    IEnumerator stopRight(){
        yield return new WaitForSeconds(0.001f);
        anim.SetBool("doingRight", false);
        leftrightVel=0;
        controlLocked=false;
    }
    IEnumerator stopLeft(){
        yield return new WaitForSeconds(0.001f);
        anim.SetBool("doingLeft", false);
        leftrightVel=0;
        controlLocked=false;
    }

    IEnumerator stopJump(){
            yield return new WaitForSeconds(0.3f);
            anim.SetBool("duringJump",false);
            yield return new WaitForSeconds(0.1f);
            capsule.enabled=false;
            box.enabled=true;
            jumpControlLocked="n";
            jumpCollided=false;
        }

        IEnumerator stopSliding(){
            yield return new WaitForSeconds(0.6f);
            anim.SetBool("duringSlide",false);
            yield return new WaitForSeconds(0.1f);
            slideControlLocked="n";
            capsule.enabled=true;
            box.enabled=false;
            slideCollided=false;
        }

}
