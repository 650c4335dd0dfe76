/*
 * On-screen joystick. Pressing moves both the base and the knob to the touch point. Dragging turns
 * the pointer offset into an input vector that reaches length 1 at one third of the base size;
 * beyond that the vector is clamped and the base is pulled along. Releasing zeroes the vector.
 * Horizontal and Vertical return this vector, falling back to the keyboard axes when a component
 * is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    private Image _bgImage;
    private Image _joystickImg;
    private Vector3 _inputVector;
    private Vector2 _clickPos;


    private void Start()
    {
        _bgImage = GetComponent<Image>();
        // The knob is the first child, and both it and this object need an Image.
        _joystickImg = transform.GetChild(0).GetComponent<Image>();
    }

    public virtual void OnDrag(PointerEventData ped)
    {
        Vector2 pos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(_bgImage.rectTransform, ped.position,
            ped.pressEventCamera, out pos))
        {

            // Dividing by the base size and scaling by 3 makes a pointer one third of the width
            // from the pivot yield 1. For a width of 150, an x of 50 gives 50 / 150 × 3 = 1.
            pos.x = (pos.x / _bgImage.rectTransform.sizeDelta.x);
            pos.y = (pos.y / _bgImage.rectTransform.sizeDelta.y);

            _inputVector = new Vector3(pos.x * 3, pos.y * 3, 0);

            _clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            if (_inputVector.magnitude > 1.0f)
            {
                // Past the edge, the base moves toward the pointer by up to Time.fixedDeltaTime ×
                // 300 world units per drag event, which is 6 units when fixedDeltaTime is 0.02.
                _bgImage.transform.position = Vector2.MoveTowards(_joystickImg.transform.position,
                    _clickPos - (Vector2)_inputVector.normalized, Time.fixedDeltaTime * 300);
                _inputVector = _inputVector.normalized;
                _joystickImg.rectTransform.anchoredPosition = new Vector3(_inputVector.x * (_bgImage.rectTransform.sizeDelta.x / 3),
                    _inputVector.y * (_bgImage.rectTransform.sizeDelta.y / 3));
            }
            else
            {
                // In this branch the magnitude is at most 1, so the vector passes through
                // unchanged.
                _inputVector = (_inputVector.magnitude > 1.0f) ? _inputVector.normalized : _inputVector;
                _joystickImg.rectTransform.anchoredPosition = new Vector3(_inputVector.x * (_bgImage.rectTransform.sizeDelta.x / 3),
                    _inputVector.y * (_bgImage.rectTransform.sizeDelta.y / 3));
            }

        }
    }

    public virtual void OnPointerDown(PointerEventData ped)
    {

        // The control is repositioned only on the frame the press began.
        if (Input.GetMouseButtonDown(0))
        {
            _clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            _bgImage.transform.position = _clickPos;
            _joystickImg.transform.position = _clickPos;
        }
        OnDrag(ped);
    }

    public virtual void OnPointerUp(PointerEventData ped)
    {
        // The knob recentres, but the base stays where it was last moved.
        _inputVector = Vector3.zero;
        _joystickImg.rectTransform.anchoredPosition = Vector3.zero;
    }

    public float Horizontal()
    {
        return _inputVector.x != 0 ? _inputVector.x : Input.GetAxis("Horizontal");
    }

    public float Vertical()
    {
        return _inputVector.y != 0 ? _inputVector.y : Input.GetAxis("Vertical");
    }
}
