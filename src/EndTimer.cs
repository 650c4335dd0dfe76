/*
 * Slides this object upward by 5 units per second of physics time on every fixed step, with no
 * stop.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndTimer : MonoBehaviour
{
    Image fillImage;
    float speed = 5.0f;
    void Start()
    {
        fillImage = GetComponent<Image>();
        
    }

    void FixedUpdate()
    {
        fillImage.transform.Translate(Vector3.up * speed * Time.deltaTime);
        
    }
    
}
