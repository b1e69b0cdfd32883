// Stand-in for Curved World's controller (VacuumShaders.CurvedWorld), a store asset: it keeps the bend values that GM sets; there is no renderer to bend.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_Controller : MonoBehaviour
    {
        public float _V_CW_Bend_X;
        public float _V_CW_Bend_Y;

        // the one in the scene
        public static CurvedWorld_Controller get => FindObjectOfType<CurvedWorld_Controller>();
    }
}
