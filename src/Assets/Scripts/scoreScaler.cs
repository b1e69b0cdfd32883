/*
 * Fires the go trigger on the Animator attached to its own object.
 */
using UnityEngine;

public class scoreScaler : MonoBehaviour
{
    private Animator scoreAnim;

    void Start()
    {
        scoreAnim=GetComponent<Animator>();
    }

    public void go()
    {
        scoreAnim.SetTrigger("go");
    }
}
