using UnityEngine;

public class spawnObj : MonoBehaviour{
    public int counter;
    public int timeTillRespawn;     //Physics steps the box stays on a boxlock before it respawns

    // Start is called before the first frame update
    void Start(){
        counter = timeTillRespawn;
    }

    // Puts the box (the child holding boxScript) back at the spawner.
    public void wallCol(){
        GetComponentInChildren<boxScript>().transform.position = transform.position;
    }
}
