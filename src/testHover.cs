/*
 * Makes an object bob up and down by casting a ray straight down. While the ray hits an object
 * named "player", the object rises if MoveUp is set. Otherwise it sinks if MoveDown is set. Both
 * moves are one unit per second. The height limits swap the two flags, and nothing moves on frames
 * where the ray hits nothing.
 */
using UnityEngine;

public class testHover : MonoBehaviour{
    private int layermask = 1 << 10;
    private RaycastHit Hit;
    public float HeightMax;      //Max distance the object can rise
    public float HeightMin;      //Min distance the object can lower
    public bool MoveUp;
    public bool MoveDown;

    // Update is called once per frame
    void Update(){
        if(Physics.Raycast(this.transform.position, Vector3.down * 10f,out Hit, layermask)){
            Debug.Log("My Y:" + transform.position.y + " | Min:" + HeightMin + " + " + HeightMax);
            Debug.DrawRay(this.transform.position, Vector3.down * 10f, Color.blue);
            if(Hit.collider.gameObject.name == "player"){
                if(MoveUp){
                    transform.position = transform.position + (Vector3.up * Time.deltaTime);
                    Debug.Log("Should be moving up...");
                }
            }
            else{
                if(MoveDown){
                    transform.position = transform.position + (Vector3.down * Time.deltaTime);
                    Debug.Log("Should be moving down...");
                }
            }
            // Limits are checked against local height. At y 3.01 with HeightMax 3, MoveUp turns
            // off, so the object only sinks on frames when the ray misses the player.
            if (transform.localPosition.y > HeightMax){
               MoveUp = false;
               MoveDown = true;
            }
            if(transform.localPosition.y <HeightMin){
               MoveDown = false;
               MoveUp = true;
            }
        }
    }
}
