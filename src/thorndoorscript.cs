using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class thorndoorscript : MonoBehaviour{
    private pressurePlate script;
    public GameObject plantCollider;

    // Start is called before the first frame update
    void Start(){
        //script is the script of the collider its child is on, pressurePlate in this case
        script = transform.GetComponentInParent<pressurePlate>();
    }

    /// <summary>
    /// Opening waits 2.5 seconds before removing the thorn collider, while closing restores it
    /// after 0.1 seconds and cancels an opening still pending.
    /// </summary>
    public void activateOpen(){
        StartCoroutine("WaitForDown");
    }

    public void activateClose(){
        StopCoroutine("WaitForDown");
        StartCoroutine(WaitForUp());
    }

    IEnumerator WaitForDown(){
        yield return new WaitForSeconds(2.5f);
        plantCollider.GetComponent<BoxCollider>().enabled = false;
    }

    IEnumerator WaitForUp(){
        yield return new WaitForSeconds(0.1f);
        plantCollider.GetComponent<BoxCollider>().enabled = true;
    }
}
