/*
 * Declares a script with no members, so it adds no behaviour.
 */
using UnityEngine;

public class SceneManagerLD : MonoBehaviour{
}
