using UnityEngine;
using UnityEngine.SceneManagement;
public class extrasMoveCam : MonoBehaviour{

    public float speedFactor=0.1f;
    public float zoomFactor=1f;
    
    
    // It sets up pointers to the different positions which the camera will use
    public Transform currentMount;
    public Transform levelsMount;
    public Transform characterMount;
    public Transform mainmenuMount;
    public Camera cameraComp;

    public Transform background;

    private Vector3 lastPosition;

    public int selectedMount;
    public float posx;
    public float posy;
    public float posz;
    public float rotx;
    public float roty;
    public float rotz;

    public int menuSelected;
    
    void Start(){
        // Needs an object tagged menuMount in the scene, or reading transform throws.
        currentMount= GameObject.FindGameObjectWithTag("menuMount").transform;
    }


    void Update(){
        // Moves a fixed fraction per frame: 0.1 covers 10% of the remaining gap, so the approach
        // slows near the mount and depends on frame rate.
        transform.position=Vector3.Lerp(transform.position,currentMount.position,speedFactor);
        transform.rotation=Quaternion.Slerp(transform.rotation,currentMount.rotation,speedFactor);
        // Widens the view with the distance moved this frame: moving 0.5 units with zoomFactor 1
        // gives 60.5, and at rest it is 60.
        cameraComp.fieldOfView=60 + (Vector3.Magnitude(transform.position-lastPosition)*zoomFactor);
        lastPosition=transform.position;
    }

    public void ClickBackHome(){
        SceneManager.LoadScene("Infinite");
    }

    public void setMount(Transform newMount){
        currentMount=newMount;
    }

    //Method to lerp on from the scene for itemShop
    public void ClickMenu1(Transform newMount){
        currentMount=newMount;        
    }
    //Method to lerp on from the sub scene for itemShop
    public void ClickSubMenu1(Transform newMount){
        currentMount=newMount;        
    }
    //Method to lerp back from the scene for itemShop
    public void ClickBacktoMenu1(Transform newMount){
        currentMount=newMount;        
    }
    //Method to lerp back from the sub scene for itemShop
    public void ClickBacktoSubMenu1(Transform newMount){
        currentMount=newMount;        
    }

}
