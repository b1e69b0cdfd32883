/*
 * Pulls a gem toward the player while the magnet power is on, using the player position that
 * characterControls copies into GM's static fields each physics step.
 */
using UnityEngine;

public class gemManager : MonoBehaviour
{
    public float xRot;
    public float yRot;
    public float zRot;
    public bool gameOverElement;
    public bool always;
    
    private Vector3 offset;

    void Update()
    {
        if(GM.magnetPowerActivated==true)
        {
            offset=(transform.position-new Vector3(GM.xchar,GM.ychar,GM.zchar));
            // Squared distance under 10 means within about 3.16 units; the gem then moves up to 20
            // units per second toward a point just above the player.
            if(offset.sqrMagnitude<10)
                transform.position=Vector3.MoveTowards(transform.position,new Vector3(GM.xchar, GM.ychar+0.5f, GM.zchar+0.3f),Time.deltaTime * 20); 
        }
            

    }
}
