/*
 * Drives the level scripts through the stub's frame loop, one fact per behaviour: wolf patrol,
 * guarding, attack and touch, route gizmos, the box respawn, the hover platform and the thorn
 * door. Each test builds objects with Place or the helpers, runs frames, and checks positions,
 * flags or console lines. GameTest's constructor clears the scene, so no test sees another's
 * objects, and Vector3 asserts hold within the stub's 1e-5 tolerance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest{
    // A wolf at the origin with its ExclamationMark and route (null: none).
    private static WolfMovement Wolf(float turnSpeed, params Vector3[] nodes){
        WolfMovement wolf = Place("wolf", 0, 0, 0).AddComponent<WolfMovement>();
        wolf.ExclamationMark = new GameObject("ExclamationMark").AddComponent<Image>();
        // A null nodes array gives a null list, not an empty one; the routeless case passes null.
        wolf.nodeLocations = nodes?.Select(n => Place("node", n.x, n.y, n.z).transform).ToList();
        wolf.moveSpeed = 1;
        wolf.turnSpeed = turnSpeed;
        return wolf;
    }

    // Runs frames and lists in turn the nodes for which found(node) holds.
    private static List<int> Visits(Vector3[] nodes, int frames, Func<Vector3, bool> found){
        List<int> visits = new List<int>();
        for(int i = 0; i < frames; i++){
            Frame.Step(0.5f);
            // FindIndex takes the first matching node, and a repeat of the last entry is dropped,
            // so resting on a node over several frames counts once.
            int at = Array.FindIndex(nodes, n => found(n));
            if(at >= 0 && (visits.Count == 0 || visits[^1] != at)){
                visits.Add(at);
            }
        }
        return visits;
    }

    [Fact]
    public void PatrolWolfWalksTheNodesInOrderFacingItsWayThenStartsAgainAtNodeZero(){
        Vector3[] nodes = { new Vector3(0, 0, 2), new Vector3(2, 0, 2), new Vector3(2, 0, 0) };
        WolfMovement wolf = Wolf(100, nodes);
        // Six half-second frames at moveSpeed 1 make 3 units: 2 to node 0 at (0, 0, 2), then 1
        // toward node 1, giving (1, 0, 2) facing +x.
        Steps(6, 0.5f);
        Assert.Equal(new Vector3(1, 0, 2), wolf.transform.position);
        Assert.Equal(new Vector3(1, 0, 0), wolf.transform.forward);
        // After node 2 the next node reached is 0, so the first four visits read 1, 2, 0, 1.
        Assert.Equal(new[] { 1, 2, 0, 1 }, Visits(nodes, 20, n => n == wolf.transform.position).Take(4));
    }

    [Fact]
    public void GuardWolfWalksBackToItsStartThenTurnsToFaceEachNodeWhileARoutelessWolfStaysStill(){
        Vector3[] nodes = { new Vector3(0, 0, 5), new Vector3(5, 0, 0) };
        WolfMovement wolf = Wolf(8, nodes);     // a guard turns at turnSpeed/8: 1 radian a second
        // Four frames carry the wolf 2 units toward node 0, to (0, 0, 2); the four after
        // startGuard bring it back to the origin.
        Steps(4, 0.5f);
        wolf.startGuard = true;
        Steps(4, 0.5f);
        Assert.True(wolf.isGuard);
        // A dot of at least 0.9 means looking within about 26 degrees of the node; the nodes lie
        // 90 degrees apart, so each turn takes over three half-second frames.
        List<int> faced = Visits(nodes, 40, n => Vector3.Dot(wolf.transform.forward, n.normalized) >= 0.9f);
        Assert.Equal(new[] { 0, 1, 0, 1 }, faced.Take(4));
        Assert.Equal(new Vector3(0, 0, 0), wolf.transform.position);

        WolfMovement routeless = Wolf(8, null);
        routeless.startGuard = true;
        Steps(4, 0.5f);
        Assert.Equal(new Vector3(0, 0, 0), routeless.transform.position);
        Assert.False(routeless.isGuard);
    }

    [Fact]
    public void WolfAttackStopsTheRouteFreezesTheSheepAndRespawnsItOnlyWithinTwoUnits(){
        WolfMovement wolf = Wolf(100, new Vector3(0, 0, -4));
        playerController near = Sheep(0, 0, 3), far = Sheep(5, 0, 8);
        // This frame runs every Start, so the respawn points are (0, 0, 3) and (5, 0, 8); the wolf
        // also makes its first 0.1-unit step toward (0, 0, -4).
        Frame.Step(0.1f);
        near.transform.position = new Vector3(0, 0, 1);
        wolf.attackSheep(near.transform);
        Assert.True(wolf.ExclamationMark.enabled);
        Input.axes["Horizontal"] = 1;
        // Horizontal 1 would carry a free sheep 0.2 units this frame, so the unchanged (0, 0, 1)
        // shows it frozen while the wolf stays at (0, 0, -0.1).
        Frame.Step(0.1f);
        Assert.Equal(new Vector3(0, 0, -0.1f), wolf.transform.position);
        Assert.Equal(new Vector3(0, 0, 1), near.transform.position);
        Frame.Step(0.1f);
        Assert.Equal(new Vector3(0, 0, 3), near.transform.position);

        // At (0, 0, 8) the far sheep is 8.1 units from the wolf: over two frames it neither
        // respawns to (5, 0, 8) nor moves.
        far.transform.position = new Vector3(0, 0, 8);
        wolf.attackSheep(far.transform);
        Steps(2, 0.1f);
        Assert.Equal(new Vector3(0, 0, 8), far.transform.position);
    }

    [Fact]
    public void WolfTouchRespawnsAPlayerAndNothingElse(){
        WolfMovement wolf = Wolf(100, new Vector3(0, 0, 5));
        playerController sheep = Sheep(3, 0, 0);
        Frame.Step(0.1f);
        sheep.transform.position = new Vector3(1, 0, 0);
        sheep.gameObject.tag = "Untagged";
        wolf.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = sheep.gameObject });
        Assert.Equal(new Vector3(1, 0, 0), sheep.transform.position);
        sheep.gameObject.tag = "Player";
        wolf.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = sheep.gameObject });
        // (3, 0, 0) is where Start recorded the sheep.
        Assert.Equal(new Vector3(3, 0, 0), sheep.transform.position);
    }

    [Fact]
    public void RouteGizmosDrawACubeOnEachNodeYellowForAGuardRedForAPatrol(){
        WolfMovement wolf = Wolf(100, new Vector3(1, 0, 0), new Vector3(2, 0, 0));
        // The stub's DrawCube writes one console line per cube, so output is captured, and the
        // real console is restored before the check.
        TextWriter console = Console.Out;
        StringWriter drawn = new StringWriter();
        Console.SetOut(drawn);
        wolf.gameObject.SendMessage("OnDrawGizmos");
        wolf.isGuard = true;
        wolf.gameObject.SendMessage("OnDrawGizmos");
        Console.SetOut(console);
        string Cube(int x, Color color) => $"DrawCube {new Vector3(x, 0, 0)} {Vector3.one} {color}";
        Assert.Equal(new[] { Cube(1, Color.red), Cube(2, Color.red), Cube(1, Color.yellow), Cube(2, Color.yellow) },
            drawn.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void BoxOnABoxlockCountsDownThenRespawnsAtItsSpawner(){
        spawnObj spawner = Place("spawner", 0, 5, 0).AddComponent<spawnObj>();
        spawner.timeTillRespawn = 2;
        GameObject box = Place("box", 4, 0, 0);
        // The box is the spawner's child because spawnObj.wallCol finds it with
        // GetComponentInChildren.
        box.transform.parent = spawner.transform;
        box.AddComponent<boxScript>();
        Frame.Step(0.02f);
        box.SendMessage("OnCollisionStay", new Collision { gameObject = new GameObject("ground") });
        Assert.Equal(2, spawner.counter);
        Collision boxlock = new Collision { gameObject = new GameObject("lock") { tag = "boxlock" } };
        // Each stay on a boxlock counts down one: 2 to 1 leaves the box in place, the next sends
        // it to (0, 5, 0) and resets counter to 2.
        box.SendMessage("OnCollisionStay", boxlock);
        Assert.Equal(1, spawner.counter);
        Assert.Equal(new Vector3(4, 0, 0), box.transform.position);
        box.SendMessage("OnCollisionStay", boxlock);
        Assert.Equal(new Vector3(0, 5, 0), box.transform.position);
        Assert.Equal(2, spawner.counter);
    }

    [Fact]
    public void HoverPlatformRisesOverThePlayerSinksOverOthersAndHoldsOverNothing(){
        GameObject platform = Place("platform", 0, 1, 0);
        platform.AddComponent<BoxCollider>();
        testHover hover = platform.AddComponent<testHover>();
        hover.HeightMax = 2;
        hover.HeightMin = 0.5f;
        hover.MoveUp = true;
        // The object below is named player but not tagged; renaming it to rock later is what turns
        // the platform downward.
        GameObject below = Place("player", 0, -5, 0);
        BoxCollider belowCollider = below.AddComponent<BoxCollider>();
        Steps(6, 0.25f);        // up to 2.25, past HeightMax, then no further
        Assert.Equal(2.25f, platform.transform.position.y);
        Assert.True(hover.MoveDown && !hover.MoveUp);
        below.name = "rock";
        Steps(9, 0.25f);        // down to 0.25, below HeightMin, then no further
        Assert.Equal(0.25f, platform.transform.position.y);
        Assert.True(hover.MoveUp && !hover.MoveDown);

        // With the only collider below disabled, the platform is over nothing and keeps its height
        // and flags.
        belowCollider.enabled = false;
        hover.MoveUp = false;
        hover.MoveDown = true;
        Frame.Step(0.25f);
        Assert.Equal(0.25f, platform.transform.position.y);
        Assert.True(hover.MoveDown && !hover.MoveUp);
    }

    [Fact]
    public void ThornDoorOpensTwoAndAHalfSecondsAfterThePlateAndClosesATenthAfterLeaving(){
        GameObject plate = Place("plate", 0, 0, 0);
        plate.AddComponent<pressurePlate>();
        GameObject door = Place("thorndoor", 0, 0, 3);
        door.transform.parent = plate.transform;
        thorndoorscript thorns = door.AddComponent<thorndoorscript>();
        thorns.plantCollider = Place("plant", 0, 0, 3);
        BoxCollider wall = thorns.plantCollider.AddComponent<BoxCollider>();
        BoxCollider sheep = Place("player", 0, 0, 0).AddComponent<BoxCollider>();
        // The door is the plate's child so pressurePlate finds it; this frame runs Start before
        // the plate is touched.
        Frame.Step(0.5f);
        plate.SendMessage("OnTriggerEnter", sheep);
        // Four half-second frames make 2 seconds and the wall is still up; the fifth, at 2.5
        // seconds, takes it down.
        Steps(4, 0.5f);
        Assert.True(wall.enabled);
        Frame.Step(0.5f);
        Assert.False(wall.enabled);
        plate.SendMessage("OnTriggerExit", sheep);
        Frame.Step(0.05f);
        Assert.False(wall.enabled);
        Frame.Step(0.05f);
        Assert.True(wall.enabled);
        // Leaving after half a second, before 2.5, keeps the wall up through the following 2.5
        // seconds.
        plate.SendMessage("OnTriggerEnter", sheep);
        Frame.Step(0.5f);
        plate.SendMessage("OnTriggerExit", sheep);
        Steps(5, 0.5f);
        Assert.True(wall.enabled);
    }
}
