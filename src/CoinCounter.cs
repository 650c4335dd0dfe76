/*
 * Places this object 7 units right of and 16 above the active player, in LateUpdate so it follows
 * the position already moved this frame.
 */
using UnityEngine;

using Random = UnityEngine.Random;

public class CoinCounter : MonoBehaviour
{
    void LateUpdate()
    {
        if (GameObject.FindGameObjectWithTag(Constants.Player))
        {
            Vector3 pos = GameObject.FindGameObjectWithTag(Constants.Player).transform.position;

            transform.position = new Vector3(pos.x + 7, pos.y + 16, pos.z);
        }
    }
}
