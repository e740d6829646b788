/*
 * Moves and turns the player from two virtual joysticks each physics step. PlayerMovement steps
 * the Rigidbody along the main camera's flattened direction, scaled by how far the movement stick
 * is pushed. RotateCamera turns m_Camera's yaw freely and clamps the accumulated pitch, with both
 * scaled by the shared camera sensitivity.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    #region Variables

    [SerializeField] private CreateJoystick m_MovementJoystick;
    [SerializeField] private CreateJoystick m_CameraJoystick;
    [SerializeField] private Transform m_Camera;
    [SerializeField] private Rigidbody m_RigidBody;

    [SerializeField] private float m_MovementSpeed = 1;
    [SerializeField] private float m_SensibilityX = 15;
    [SerializeField] private float m_SensibilityY = 15;
    [SerializeField] private float m_MiniumyAngle = -60;
    [SerializeField] private float m_MaximeAngle = 60;
    [SerializeField] private float rotationY;
    #endregion

    #region getters and setters
    public float CurrentSpeed
    {
        get
        {
            // How far the stick is pushed, as a length: input (0.6, 0.8) gives 1, and a full
            // diagonal (1, 1) gives about 1.41.
            Vector3 t_input = new Vector3(m_MovementJoystick.VirtualJoy.Horizantal(), m_MovementJoystick.VirtualJoy.Vertical(), 0);

            return t_input.magnitude;
        }
        
    }

    #endregion

    private void Awake()
    {
    }

    private void OnEnable()
    {
    }

    private void Start()
    {
    }

    private void FixedUpdate()
    {
        PlayerMovement();
        RotateCamera();    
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

    #region Methods

    private void PlayerMovement()
    {
        // Movement is relative to the main camera, so the direction follows where the player
        // looks; the camera's tilt is dropped, so looking up or down never lifts or sinks the body.
        Vector3 movementInput = Camera.main.transform.TransformVector(m_MovementJoystick.VirtualJoy.Horizantal(), 0, m_MovementJoystick.VirtualJoy.Vertical());
        movementInput.y = 0;
        
        // Normalizing keeps only the direction, so the distance comes from CurrentSpeed below;
        // inside FixedUpdate deltaTime is the fixed step. With speed 1 and a half-pushed stick, a
        // 0.02 second step moves 0.01 units.
        movementInput = movementInput.normalized * Time.deltaTime * m_MovementSpeed;

        m_RigidBody.MovePosition(transform.position + (movementInput * CurrentSpeed));
    }

    private void RotateCamera()
    {
        // Yaw is read back from the current angles and added to, so it is never clamped.
        float rotationX = m_Camera.transform.localEulerAngles.y + m_CameraJoystick.VirtualJoy.Horizantal() * m_SensibilityX * PersistentPreferences.Instance.m_CameraSensibility;

        rotationY += m_CameraJoystick.VirtualJoy.Vertical() * m_SensibilityY * PersistentPreferences.Instance.m_CameraSensibility;

        // Pitch builds up in its own field, not in the 0 to 360 Euler angles, so the clamp holds
        // it between -60 and 60 degrees by default.
        rotationY = Mathf.Clamp(rotationY, m_MiniumyAngle, m_MaximeAngle);

        // Negated, so a positive stick value gives a negative X rotation, which tilts the camera
        // upward.
        m_Camera.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
    }
    #endregion


}
