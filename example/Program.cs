// The start: plays Unity's part. It builds what each scene would hold, wired as the Inspector would.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The splash: the craftsmansheep fades in and out, then the menu shows.
ImageManager splash = new GameObject("splash").AddComponent<ImageManager>();
splash.craftsmansheep = new GameObject("craftsmansheep");
splash.menu = new GameObject("menu");
splash.menu.SetActive(false);
splash.Images.Add(splash.craftsmansheep.AddComponent<Image>());
splash.TextFields.Add(splash.craftsmansheep.AddComponent<TextMeshProUGUI>());
splash.Speed = 10;
splash.TimeToWaitForReverse = 1;
while(!splash.menu.activeSelf){
    Frame.Step(0.1f);
}
Console.WriteLine("[splash] menu shown");

// The level, loaded from the menu.
SceneManager.LoadScene("Level1");
Frame.Step(0.1f);
GameObject sheep = Place("player", 0, 0, 0, null);
sheep.tag = "Player";
sheep.AddComponent<BoxCollider>();
sheep.AddComponent<playerController>().moveSpeed = 2;
sheep.AddComponent<playerCollision>();
WolfMovement wolf = Place("wolf", 0, 0, 10, null).AddComponent<WolfMovement>();
wolf.sceneManager = new GameObject("SceneManager").AddComponent<SceneManagerLD>();
wolf.ExclamationMark = Place("ExclamationMark", 0, 2, 10, wolf.transform).AddComponent<Image>();
wolf.nodeLocations = new() { Place("node", 6, 0, 10, null).transform, Place("node", 0, 0, 10, null).transform };
wolf.moveSpeed = 2;
wolf.turnSpeed = 10;
GameObject plate = Place("plate", 4, 0, 0, null);
plate.AddComponent<pressurePlate>();
thorndoorscript door = Place("thorndoor", 7, 0, 0, plate.transform).AddComponent<thorndoorscript>();
door.plantCollider = Place("plant", 7, 0, 0, door.transform);
BoxCollider thorns = door.plantCollider.AddComponent<BoxCollider>();
spawnObj spawner = Place("spawner", 3, 0, 8, null).AddComponent<spawnObj>();
Place("box", 3, 0, 8, spawner.transform).AddComponent<boxScript>();
testHover hover = Place("platform", 2, 1.5f, 0, null).AddComponent<testHover>();
hover.HeightMax = 2;
hover.MoveUp = true;
GameObject win = Place("win", 10, 0, 0, null);
win.tag = "Win";
BoxCollider winTrigger = win.AddComponent<BoxCollider>();
Frame.Step(0.1f);

bool onPlate = false;
for(int frame = 0; SceneManager.GetActiveScene().name == "Level1"; frame++){
    // Unity's physics sends its messages before the frame's Update.
    if(Touches(sheep, plate) != onPlate){
        onPlate = !onPlate;
        plate.SendMessage(onPlate ? "OnTriggerEnter" : "OnTriggerExit", sheep.GetComponent<BoxCollider>());
        Console.WriteLine($"[level] sheep {(onPlate ? "on" : "off")} the plate");
    }
    if(Touches(sheep, win)){
        sheep.SendMessage("OnTriggerEnter", winTrigger);
    }
    // The sheep waits on the plate until the thorns are down.
    Input.axes["Horizontal"] = onPlate && thorns.enabled ? 0 : 1;
    Frame.Step(0.1f);
    if(frame % 5 == 0){
        Console.WriteLine($"[level] sheep {sheep.transform.position} wolf {wolf.transform.position} thorns up: {thorns.enabled}");
    }
}
Console.WriteLine($"[level] scene now {SceneManager.GetActiveScene().name}");

// The win screen: Escape goes back to the first scene.
new GameObject("winscreen").AddComponent<winscreenscript>();
Input.held.Add(KeyCode.Escape);
Frame.Step(0.1f);
Console.WriteLine($"[win] scene now build index {SceneManager.GetActiveScene().buildIndex}");

static GameObject Place(string name, float x, float y, float z, Transform parent){
    GameObject placed = new GameObject(name);
    placed.transform.position = new Vector3(x, y, z);
    placed.transform.parent = parent;
    return placed;
}

// Unity's physics would tell when two colliders meet: here, when the objects lie within a unit.
static bool Touches(GameObject a, GameObject b) => Vector3.Distance(a.transform.position, b.transform.position) <= 1;
