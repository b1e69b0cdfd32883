using UnityEngine;

// the tutorial arrow: shows the move the tutorial asks for
public class arrowScript : MonoBehaviour
{
    private Animator arrowAnim;

    void Start()
    {
        arrowAnim=GetComponent<Animator>();
    }

    public void up()
    {
        arrowAnim.SetTrigger("up");
    }

    public void down()
    {
        arrowAnim.SetTrigger("down");
    }

    public void left()
    {
        arrowAnim.SetTrigger("left");
    }

    public void right()
    {
        arrowAnim.SetTrigger("right");
    }
}
