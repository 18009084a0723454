/*
 * Drives an enemy that either walks a list of node transforms or stands still and turns to face
 * each node in turn, and the route repeats whenever its coroutine finishes. Update starts the
 * coroutine chosen by isGuard only while currentlyMoving is false, and each coroutine clears that
 * flag after its last node so the next frame starts again from node 0. enableGuard runs every
 * active frame and, while startGuard is set, walks the wolf back to its spawn point before
 * switching it to guard mode. attackSheep halts the route and runs AttackWait, and touching a
 * Player-tagged collider also calls PlayerRespawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WolfMovement : MonoBehaviour{
    public SceneManagerLD sceneManager;
    public List <Transform> nodeLocations;
    public Image ExclamationMark;
    playerController pControlScript;
    private Vector3 startLocation;
    private Quaternion startRotation;
    public GameObject WolfNode;
    public float moveSpeed;
    public float turnSpeed;
    public bool isGuard;
    public bool startGuard;
    public bool isActive;
    private bool currentlyMoving;
    private int targetIndex;
    private Vector3 targetDir;
    private Vector3 newDir;
    // Start is called before the first frame update
    void Start(){
        // Hidden until AttackWait shows it on sighting a target.
        ExclamationMark.enabled = false;
        // The spawn pose is recorded so enableGuard has a point to return to.
        startLocation = transform.position;
        startRotation = transform.rotation;
        if(nodeLocations != null){
            isActive = true;
        }
    }

    // Update is called once per frame
    void Update(){
        if (isActive == true){
            // This runs before the mode check, so when the wolf reaches its start point, isGuard
            // is already true and guardPath starts in this same frame.
            enableGuard();
            if (isGuard == true){
                if (currentlyMoving == false){
                    // The flag stays true until the coroutine ends, so the route starts once
                    // instead of every frame. attackSheep stops the route without clearing it,
                    // which keeps the route from restarting.
                    currentlyMoving = true;
                    targetIndex = 0;
                    // The string form is used for both calls because StopCoroutine by name only
                    // stops coroutines that were started by name.
                    StopCoroutine("guardPath");
                    StartCoroutine("guardPath");
                }
            }
            else{
                if(currentlyMoving == false){
                    currentlyMoving = true;
                    targetIndex = 0;
                    StopCoroutine("followPath");
                    StartCoroutine("followPath");   
                }
            }
        }
    }

    public void attackSheep(Transform target){
        Debug.Log(target.name);
        // Wolf stops it's path and does an exclamation point above it's head, 
        // this helps the player understand that the wolf has seen them

        if(isGuard == true){
            StopCoroutine("guardPath");
        }
        else{
            StopCoroutine("followPath");
        }
        StopCoroutine("AttackWait");
        StartCoroutine(AttackWait(target));
    }

    /// <summary>
    /// The player's controller gets SetActive(false) before the 0.2-second pause. The body then
    /// runs once with no loop, so it makes a single step at three times the normal speeds. For
    /// example, moveSpeed 4 and deltaTime 0.02 give a step of 0.24 units.
    /// </summary>
    IEnumerator AttackWait(Transform target){
        if(target.GetComponentInParent<playerController>() != null){
            pControlScript = target.GetComponentInParent<playerController>();
            pControlScript.SetActive(false);
        }
        ExclamationMark.enabled = true;
        yield return new WaitForSeconds(0.2f);
        targetDir = target.position - transform.position;
        newDir=Vector3.RotateTowards(transform.forward, targetDir, (turnSpeed * 3) * Time.deltaTime, 0.0f);
        transform.rotation=Quaternion.LookRotation(newDir);
        transform.position=Vector3.MoveTowards(transform.position, target.position, (moveSpeed * 3) * Time.deltaTime);
        // Any target closer than 2 units after that step triggers a respawn.
        if (Vector3.Distance(transform.position, target.position) < 2f){
            Debug.Log("sheep Dead!");
            pControlScript.PlayerRespawn();
        }
        if(transform.position == target.position){
            Debug.Log("sheep Attacked");
        }
    }

    /// <summary>
    /// The wolf returns at normal speed. followPath is stopped on every frame until arrival, so
    /// walking cannot fight the return.
    /// </summary>
    void enableGuard(){
        if(startGuard == true){
            StopCoroutine("followPath");
            targetDir = startLocation - transform.position;
            newDir=Vector3.RotateTowards(transform.forward, targetDir, turnSpeed * Time.deltaTime, 0.0f);
            transform.rotation=Quaternion.LookRotation(newDir);
            transform.position=Vector3.MoveTowards(transform.position, startLocation, moveSpeed * Time.deltaTime);
            if(transform.position == startLocation){
                targetDir = startLocation - transform.position;
                newDir=Vector3.RotateTowards(transform.forward, targetDir, turnSpeed * Time.deltaTime, 0.0f);
                transform.rotation=Quaternion.LookRotation(newDir);
                startGuard = false;
                isGuard = true;
                // Clearing the flag lets Update start guardPath from node 0.
                currentlyMoving = false;
            }
        }
    }
    /// <summary>
    /// The wolf advances only when MoveTowards has put it on the current node. With 3 nodes it
    /// visits 0, 1 and 2, then targetIndex reaches 3 and the coroutine ends.
    /// </summary>
    IEnumerator followPath(){
        Vector3 currentNode = nodeLocations[0].position;
        while(true){
            if(transform.position == currentNode){
                targetIndex++;
                if(targetIndex >= nodeLocations.Count){
                    currentlyMoving = false;
                    yield break;
                }
                if(targetIndex > 0 || targetIndex < nodeLocations.Count){
                    currentNode = nodeLocations[targetIndex].position;
                }
            }
            targetDir = currentNode - transform.position;
            newDir=Vector3.RotateTowards(transform.forward, targetDir, turnSpeed * Time.deltaTime, 0.0f);
            transform.rotation=Quaternion.LookRotation(newDir);
            transform.position=Vector3.MoveTowards(transform.position, currentNode, moveSpeed * Time.deltaTime);
            yield return null;
        }
    }

    /// <summary>
    /// The wolf never moves here. It only rotates at an eighth of turnSpeed in radians per second,
    /// so turnSpeed 8 turns it 1 radian per second, until IsFacingObject accepts the node.
    /// </summary>
    IEnumerator guardPath(){        
        Vector3 currentNode = nodeLocations[0].position;
        targetDir = currentNode - transform.position;
        while(true){
            if (IsFacingObject(currentNode) == true){
                targetIndex++;
                
                if(targetIndex >= nodeLocations.Count){
                    currentlyMoving = false;
                    yield break;
                }
                if(targetIndex > 0 || targetIndex < nodeLocations.Count){
                    currentNode = nodeLocations[targetIndex].position;
                }
            }
            targetDir = currentNode - transform.position;
            newDir=Vector3.RotateTowards(transform.forward, targetDir, (turnSpeed/8) * Time.deltaTime, 0.0f);
            transform.rotation=Quaternion.LookRotation(newDir);
            yield return null;
        }
    }

    /// <summary>
    /// A dot product of 0.9 or more between unit vectors means the target is within about 26
    /// degrees of forward.
    /// </summary>
    bool IsFacingObject(Vector3 target){
        Vector3 forward = transform.forward;
        Vector3 targetDir = (target - transform.position).normalized;
        float dotProduct = Vector3.Dot(forward, targetDir);

        //allows to set a margin of error
        float angle = 0.9f; 

        if(dotProduct < angle)
            return false;

        else
            return true;
    }

    void OnCollisionEnter(Collision collision){
        if(collision.gameObject.tag == "Player"){
            if(pControlScript == null){
                pControlScript = collision.gameObject.GetComponentInParent<playerController>();
            }
            if(pControlScript != null){
                pControlScript.PlayerRespawn();
            }
        }
    }

    /// <summary>
    /// Guards draw yellow cubes and walkers draw red cubes, one at each node.
    /// </summary>
    void OnDrawGizmos(){
        foreach(Transform node in nodeLocations){
            if (isGuard == true){
                Gizmos.color = Color.yellow;
            }
            else{
                Gizmos.color = Color.red;
            }
            Gizmos.DrawCube(node.position, Vector3.one);
        }
    }

}
