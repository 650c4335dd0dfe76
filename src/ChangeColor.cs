/*
 * Recolors this object's Renderer material or, if it has none, its Light. Three setters each
 * change one channel, and a pointer click applies a random opaque color. Both paths check Renderer
 * first, so an object with both components only changes its material.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeColor : MonoBehaviour,IPointerClickHandler
{
    void OnEnable()
    {
    }

    /// <summary>
    /// Channel indices follow Color's indexer: 0 red, 1 green, 2 blue.
    /// </summary>
    public void SetRed(float value)
    {
        OnValueChanged(value, 0);
    }

    public void SetGreen(float value)
    {
        OnValueChanged(value, 1);
    }

    public void SetBlue(float value)
    {
        OnValueChanged(value, 2);
    }

    /// <summary>
    /// Reads the current color, replaces one component and writes it back, so the other channels
    /// keep their values; e.g. 0.5 on channel 1 turns (1,0,0,1) into (1,0.5,0,1). With neither
    /// component, the white fallback is changed but stored nowhere.
    /// </summary>
    public void OnValueChanged(float value, int channel)
    {
        // Activate the new color

        Color _color = Color.white;

        if (GetComponent<Renderer>() != null)
        {
            _color = GetComponent<Renderer>().material.color;
        }
        else if (GetComponent<Light>() != null)
        {
            _color = GetComponent<Light>().color;
        }


        _color[channel] = value;

        // Apply it to the color to the material
        if (GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().material.color = _color;
        }
        else if (GetComponent<Light>() != null)
        {
            GetComponent<Light>().color = _color;
        }
    }

    public void OnPointerClick(PointerEventData data)
    {
        
        if (GetComponent<Renderer>() != null)
        {
            // Each Random.value lies in 0..1, so every channel is picked independently and alpha
            // stays 1.
            GetComponent<Renderer>().material.color = new Color(Random.value, Random.value, Random.value, 1);
        }
        else if (GetComponent<Light>() != null)
        {
            GetComponent<Light>().color = new Color(Random.value, Random.value, Random.value, 1);
        }
    }
}
