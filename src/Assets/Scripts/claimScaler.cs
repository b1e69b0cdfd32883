/*
 * Exposes this object's Animator statically and sets its playback speed from speedAnim once Start
 * runs.
 */
using UnityEngine;

public class claimScaler : MonoBehaviour
{
    public static Animator animClaim;
    public float speedAnim;

    void Start()
    {
        animClaim=GetComponent<Animator>();
        animClaim.speed=speedAnim;
    }

    void Update()
    {
        
    }
}
