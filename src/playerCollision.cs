/*
 * Bite-tagged triggers call PlayerRespawn on the nearest playerController up the hierarchy;
 * Win-tagged triggers load WinScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class playerCollision : MonoBehaviour
{
    void OnTriggerEnter (Collider other)
    {
        if (other.CompareTag("bite"))
        {
            transform.GetComponentInParent<playerController>().PlayerRespawn();
        }
        if (other.CompareTag("Win"))
        {
            SceneManager.LoadScene("WinScene");
        }
    }
}
