using UnityEngine;
using UnityEngine.UI;

public class extrasCanvasManager : MonoBehaviour
{
    public Text levelText;
    public Transform currentMount;
    
    // Start is called before the first frame update
    void Start()
    {
        
        
    }

   

    void Update()
    {
        
    }

    public void setCharacterMount(Transform newMount){
        currentMount=newMount;
    }

}
