using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Fixed on-screen joystick. It reads the stick as Joystick does, but its background stays where it
/// was placed instead of moving under the finger.
/// </summary>
public class JoystickFixed : Joystick
{
    public override void OnPointerDown(PointerEventData ped)
    {
        OnDrag(ped);
    }

    public override void OnDrag(PointerEventData ped)
    {
        // Joystick moves the background after a finger past full deflection; it is put back.
        Vector3 position = transform.position;
        base.OnDrag(ped);
        transform.position = position;
    }
}
