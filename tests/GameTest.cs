using UnityEngine;
using Xunit;

// The stand-in for Unity is static, as Unity is: tests run one at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest{
    protected GameTest(){
        Frame.Clear();
    }

    protected static void Steps(int frames, float deltaTime){
        for(int i = 0; i < frames; i++){
            Frame.Step(deltaTime);
        }
    }

    protected static GameObject Place(string name, float x, float y, float z){
        GameObject placed = new GameObject(name);
        placed.transform.position = new Vector3(x, y, z);
        return placed;
    }

    // The sheep as a level holds it: named "player", tagged "Player", with a collider and its control.
    protected static playerController Sheep(float x, float y, float z){
        GameObject sheep = Place("player", x, y, z);
        sheep.tag = "Player";
        sheep.AddComponent<BoxCollider>();
        playerController control = sheep.AddComponent<playerController>();
        control.moveSpeed = 2;
        return control;
    }
}
