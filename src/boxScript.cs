/*
 * While touching an object tagged boxlock, counts down the parent spawnObj's counter each contact
 * step; at zero it calls wallCol and resets counter to timeTillRespawn.
 */
using UnityEngine;

public class boxScript : MonoBehaviour
{
    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.CompareTag("boxlock"))
        {
            if (GetComponentInParent<spawnObj>().counter > 0)
            {
                GetComponentInParent<spawnObj>().counter -= 1;
            }

            // Checked after the decrement, so counter 1 drops to 0 and fires in the same step.
            if (GetComponentInParent<spawnObj>().counter <= 0)
            {
                GetComponentInParent<spawnObj>().wallCol();
                GetComponentInParent<spawnObj>().counter = GetComponentInParent<spawnObj>().timeTillRespawn;

            }

        }
    }

}
