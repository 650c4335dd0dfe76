/*
 * After all updates each frame, centres the camera on the object tagged as the player at depth
 * -50, and leaves it still when none exists.
 */
using UnityEngine;

namespace Scriptes
{
    public class CameraController : MonoBehaviour
    {
        void LateUpdate()
        {
            if(GameObject.FindGameObjectWithTag(Constants.Player)){
                var posi = GameObject.FindGameObjectWithTag(Constants.Player).transform.position;
                posi.z = -50f;
                transform.position = posi;
            }
            
        }
    }
}
