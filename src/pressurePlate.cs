using UnityEngine;

public class pressurePlate : MonoBehaviour{
    // The thorn door is a child of the plate.
    void OnTriggerEnter(Collider other){
        GetComponentInChildren<thorndoorscript>().activateOpen();
    }

    void OnTriggerExit(Collider other){
        GetComponentInChildren<thorndoorscript>().activateClose();
    }
}
