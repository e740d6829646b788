/*
 * An enemy that turns to face the player every frame. It starts its animation and sound the first
 * time its mesh is rendered. When it touches the player it triggers game over: it shows the panel,
 * cuts the camera's view distance to 2, frees unused memory and switches interstitials to the
 * continue ad unit. GameManager.Continue reverses these steps and deactivates this object.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class MomoKiller : MonoBehaviour
{
    [SerializeField]
    private Transform m_Player;
    [SerializeField]
    private Animator m_Animator;
    [SerializeField]
    private AudioSource m_AudioSource;
    [SerializeField]
    private SkinnedMeshRenderer m_mesh;
    public GameObject m_GameOver;

    private void Awake()
    {
        
    }

    private void OnEnable()
    {
        // Disabled on each enable, so FixedUpdate restarts the animation and sound once the mesh
        // is seen again.
        m_Animator.enabled = false;
    }

    // Use this for initialization
    void Start()
    {
        
    }
    
    void FixedUpdate()
    {
        if (m_mesh.isVisible)
        {
            // Checking the flag makes the sound start once per sighting, not every physics step.
            if (!m_Animator.enabled)
            {
                m_Animator.enabled = true;
                m_AudioSource.Play();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            m_GameOver.SetActive(true);
            GameManager.instance.mainCamera.m_Lens.FarClipPlane = 2;
            GC.Collect();
            Resources.UnloadUnusedAssets();
            m_AudioSource.Stop();
            m_Animator.enabled = false;
            GoogleMobileAdsDemoScript.Instance.ChangeAdUnity(GoogleMobileAdsDemoScript.instance.adUnitConitnue);
        }
    }

    private void Update()
    {
        transform.LookAt(m_Player.position, transform.up);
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
}
