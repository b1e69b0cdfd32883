/*
 * Keeps its own object's Animator in a public field from Start.
 */
using UnityEngine;

public class thirstScaler : MonoBehaviour
{
    public Animator scaleAnim;

    void Start()
    {
        scaleAnim=GetComponent<Animator>();
    }
}
