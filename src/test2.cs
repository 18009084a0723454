using System.Collections.Generic;
using UnityEngine;

public class test2 : MonoBehaviour{
    /// <summary>
    /// Checkpoints is set in the Inspector; it starts as an empty list, never null.
    /// </summary>
    public List<GameObject> Checkpoints = new List<GameObject>();

    // Update is called once per frame
    void Update(){
        
    }
}
