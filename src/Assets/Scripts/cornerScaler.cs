/*
 * Exposes this object's Animator through a static field once Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class cornerScaler : MonoBehaviour
{
    public static Animator cornerAnim;

    void Start()
    {
        cornerAnim=GetComponent<Animator>();
    }

    void Update()
    {
        
    }
}
