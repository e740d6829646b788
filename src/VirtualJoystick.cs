/*
 * A two-part on-screen joystick. CreateJoystick is a touch area. On press, it moves its Joystick
 * object's first child, the base that carries a VirtualJoystick, under the finger and shows it. It
 * forwards drags to that base and hides it on release. VirtualJoystick turns the pointer's
 * position within its background into an input vector on the X/Z plane, capped at length 1, and
 * moves its knob to match. Horizantal and Vertical return that vector and fall back to Unity's
 * Input axes when a component is zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
 

public class CreateJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    [Header("Properties")]
    public GameObject Joystick;

    /// <summary>
    /// Looks the component up on every read, so Joystick needs at least one child.
    /// </summary>
    public VirtualJoystick VirtualJoy
    {
        get
        {
            return Joystick.transform.GetChild(0).GetComponent<VirtualJoystick>();
        }
    }

    private void Awake()
    {
        // Hidden until the first press.
        Joystick.SetActive(false);
    }

    private void OnEnable()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
    }

    private void Update()
    {
    }

    private void LateUpdate()
    {
        
    }

    private void OnApplicationQuit()
    {
        
    }

    private void OnDisable()
    {
        
    }

    private void OnDestroy()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Joystick.transform.GetChild(0).GetComponent<RectTransform>().position = eventData.position;
        Joystick.SetActive(true);
    }

    /// <summary>
    /// Clearing the vector before hiding keeps the stick from reporting its last drag after
    /// release.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData = null)
    {
        VirtualJoy.inputVector = Vector3.zero;
        Joystick.SetActive(false);
    }
        
    public void OnDrag(PointerEventData eventData)
    {
        VirtualJoy.OnDrag(eventData);
    }
}

public class VirtualJoystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    private Image bgImg;
    private Image joystickImg;
    public Vector3 inputVector;
    public int radiusFactor = 2;

    private void Start()
    {
        bgImg = GetComponent<Image>();
        joystickImg = transform.GetChild(0).GetComponent<Image>();
    }

    public virtual void OnDrag(PointerEventData ped)
    {
        Vector2 pos;

        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, ped.position, ped.pressEventCamera, out pos))
        {
            // The point is relative to the background's pivot. Example: 100 px right in a 200
            // px-wide background gives x 0.5, and with radiusFactor 2 the knob sits 50 px right.
            pos.x = (pos.x / bgImg.rectTransform.sizeDelta.x);
            pos.y = (pos.y / bgImg.rectTransform.sizeDelta.y);

            inputVector = new Vector3(pos.x, 0, pos.y);
            // Longer vectors are normalised, so (0.9,0,0.9) becomes about (0.707,0,0.707).
            inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;

            joystickImg.rectTransform.anchoredPosition = new Vector2(inputVector.x * (bgImg.rectTransform.sizeDelta.x / radiusFactor), inputVector.z * (bgImg.rectTransform.sizeDelta.y / radiusFactor));
        }
    }

    public virtual void OnPointerDown(PointerEventData ped)
    {
        OnDrag(ped);
    }

    public virtual void OnPointerUp(PointerEventData ped)
    {
        inputVector = Vector3.zero;
        joystickImg.rectTransform.anchoredPosition = Vector3.zero;
    }

    public float Horizantal()
    {
        // Only an exactly zero component defers to the Input axis, so any joystick input overrides
        // the keyboard or gamepad.
        if (inputVector.x != 0)
            return inputVector.x;
        else
            return Input.GetAxis("Horizontal");
    }

    public float Vertical()
    {
        if (inputVector.z != 0)
            return inputVector.z;
        else
            return Input.GetAxis("Vertical");
    }
}
