using UnityEngine;

public class destroyObject : MonoBehaviour
{
    void Start()
    {
        if(this.gameObject.name == "gemExplosion(Clone)")
            Destroy(this.gameObject,2f);    
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
