using UnityEngine;

public class charSelectionAnim : MonoBehaviour
{
        public static Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim=GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
