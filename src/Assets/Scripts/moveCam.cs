using UnityEngine;

// the main camera: once the run starts it glides to the mount on the runner
public class moveCam : MonoBehaviour
{
    public static Transform player;
    public static Transform characterMount;
    public float speedFactor=0.1f;

    void Start()
    {
        player=GameObject.FindGameObjectWithTag("Player").transform;
        characterMount=GameObject.FindGameObjectWithTag("charRot").transform;
    }

    void Update()
    {
        if(canvasManager.startCamAnim)
        {
            transform.position=Vector3.Lerp(transform.position,characterMount.position,speedFactor);
            transform.rotation=Quaternion.Slerp(transform.rotation,characterMount.rotation,speedFactor);
        }
    }
}
