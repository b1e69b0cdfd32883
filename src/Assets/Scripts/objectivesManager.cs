using UnityEngine;

public class objectivesManager : MonoBehaviour
{
    // set by the Levels mode when a level's objectives are met; the Infinite scene never sets it
    public static bool levelSuccess;
}
