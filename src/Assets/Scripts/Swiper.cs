using UnityEngine;

// Swipes from mouse button 0 (Unity turns touches into these mouse events on phones)
public class Swiper : MonoBehaviour
{
    public float deadZone = 50f;
    private Vector3 startPosition;

    // each is true for the frame the drag ends
    public bool SwipeLeft { get { return direction() == 1; } }
    public bool SwipeRight { get { return direction() == 2; } }
    public bool SwipeUp { get { return direction() == 3; } }
    public bool SwipeDown { get { return direction() == 4; } }

    void Update()
    {
        if(Input.GetMouseButtonDown(0))
            startPosition = Input.mousePosition;
    }

    // the drag's larger axis gives the direction; 0 when no drag ended past the dead zone
    int direction()
    {
        if(!Input.GetMouseButtonUp(0))
            return 0;
        Vector3 drag = Input.mousePosition - startPosition;
        if(Vector3.Magnitude(drag) < deadZone)
            return 0;
        if(drag.x * drag.x > drag.y * drag.y)
            return drag.x < 0 ? 1 : 2;
        return drag.y > 0 ? 3 : 4;
    }
}
