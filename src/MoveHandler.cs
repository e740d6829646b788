/*
 * Lets the player drag a physics body with the mouse or touch while standing within
 * m_distanceToCanHandle of it. The pointer's movement since the press becomes a relative force.
 * Doors take a force whose sign depends on which side the player stands; other bodies get a force
 * on local z and are clamped in local height. Any joystick or axis input makes the body kinematic
 * instead, and releasing it does the same. While the body is dragged, a sound follows its speed.
 */
using UnityEngine;

public class MoveHandler : MonoBehaviour
{
    [SerializeField]
    private float m_speed;
    [SerializeField]
    private float m_MaxLimit = 1.0f;
    [SerializeField]
    private Rigidbody rb;
    [SerializeField]
    private bool m_IsTypeOfDoor;
    [SerializeField]
    private LeftRightTest leftRight;
    [SerializeField]
    private float m_distanceToCanHandle = 1.5f;
    [SerializeField]
    private AudioSource m_AudioSource;
    [SerializeField]
    private float m_PithcOffset;
    [SerializeField]
    private float m_VolumentOffset;

    /// <summary>
    /// Local position at Start, used as the reference for the height limits.
    /// </summary>
    private Vector3 startingPos;
    private HudManager hudManager;
    private Vector3 inputDown;
    /// <summary>
    /// Found by the Player tag in Awake, so a tagged object must exist when this loads.
    /// </summary>
    private Transform playerTransform;

    private void Awake()
    {
        hudManager = FindObjectOfType<HudManager>();
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
    }

    private void OnEnable()
    {
    }

    // Use this for initialization
    void Start()
    {
        startingPos = transform.localPosition;
    }

    void FixedUpdate()
    {
    }

    void OnMouseDown()
    {
        // The pixel position is rotated into camera orientation. Later drags subtract this value
        // to get the movement since the press.
        inputDown = Camera.main.transform.TransformDirection(Input.mousePosition);
        GetComponent<Rigidbody>().isKinematic = false;
    }

    // Sent whenever the user drags the mouse over a GameObject.
    void OnMouseDrag()
    {
        // When the player is too far away, no force is added and the body keeps its current
        // kinematic state.
        if (Vector3.Distance(playerTransform.position, transform.position) > m_distanceToCanHandle)
        {
            return;
        }

        if (hudManager.movementJoy.VirtualJoy.Horizantal() != 0 || hudManager.movementJoy.VirtualJoy.Vertical() != 0 ||
            hudManager.cameraJoy.VirtualJoy.Horizantal() != 0 || hudManager.cameraJoy.VirtualJoy.Vertical() != 0)
        {
            // The Horizantal and Vertical getters fall back to the Input axes, so keyboard or
            // gamepad movement also freezes the body here.
            GetComponent<Rigidbody>().isKinematic = true;
            return;
        }

        GetComponent<Rigidbody>().isKinematic = false;
        Vector3 current = Camera.main.transform.TransformVector(Input.mousePosition);
        current -= inputDown;

        if (m_IsTypeOfDoor)
        {
            // The side the player stands on flips the sign of the force's local z component. At
            // dirNum 0, no force is added.
            if (leftRight.dirNum == 1)
            {
                // The force uses Time.fixedDeltaTime even though OnMouseDrag runs every frame.
                // Example: a 100-pixel drag with m_speed 10 and a 0.02 s step gives a force of
                // about magnitude 20.
                GetComponent<Rigidbody>().AddRelativeForce(new Vector3(-current.x, current.z, current.y) * Time.fixedDeltaTime * m_speed);
            }

            if (leftRight.dirNum == -1)
            {
                GetComponent<Rigidbody>().AddRelativeForce(new Vector3(-current.x, current.z, -current.y) * Time.fixedDeltaTime * m_speed);
            }
        }
        else
        {
            GetComponent<Rigidbody>().AddRelativeForce(new Vector3(0.0f, 0.0f, current.y) * Time.fixedDeltaTime * m_speed);

            // Together, the two checks keep local y between startingPos.y + m_MaxLimit and
            // startingPos.y. Example: with m_MaxLimit -0.5 and a start of 1, y stays within
            // 0.5..1.
            if(transform.localPosition.y < startingPos.y + m_MaxLimit)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, startingPos.y + m_MaxLimit, transform.localPosition.z);
            }

            if (transform.localPosition.y > startingPos.y)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, startingPos.y, transform.localPosition.z);
            }
        }
        AudioSourcePlay();
    }

    void OnMouseUp()
    {
        // A kinematic body ignores forces and collisions, so the released body stays where it was
        // left.
        GetComponent<Rigidbody>().isKinematic = true;
        
        if (transform.localPosition.y < startingPos.y + m_MaxLimit)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, startingPos.y + m_MaxLimit, transform.localPosition.z);
        }

        if (transform.localPosition.y > startingPos.y)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, startingPos.y, transform.localPosition.z);
        }

        m_AudioSource.Stop();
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

    private void AudioSourcePlay()
    {
        if (!m_AudioSource.isPlaying)
        {
            m_AudioSource.Play();
        }

        // Pitch and volume rise with speed. Example: with m_PithcOffset 0.3, a speed of 0.2 gives
        // pitch 0.5, and the clamp keeps pitch within 0.4..1.
        float pitch = rb.velocity.magnitude + m_PithcOffset;
        m_AudioSource.pitch = Mathf.Clamp(pitch,0.4f,1.0f);

        float volument = rb.velocity.magnitude + m_VolumentOffset;
        m_AudioSource.volume = Mathf.Clamp(volument, 0.0f, 1.0f);
    }
}
