/*
 * Each frame records which side of this object the player is on: 1 for right, -1 for left, 0 when
 * straight ahead or behind.
 */
using UnityEngine;

public class LeftRightTest : MonoBehaviour
{

    public Transform target;

    public float dirNum;

    private void Awake()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 fwd = target.position - transform.position;
        dirNum = AngleDir(transform.forward, fwd, transform.up);
    }

    private float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        // Example: forward (0,0,1) and a target at (1,0,0) give a cross product of (0,1,0). Its
        // dot with up (0,1,0) is 1, which means the target is to the right.
        Vector3 perp = Vector3.Cross(fwd, targetDir);
        float dir = Vector3.Dot(perp, up);

        if (dir > 0.0f)
        {
            return 1.0f;
        }
        else if (dir < 0.0f)
        {
            return -1.0f;
        }
        else
        {
            return 0.0f;
        }
    }
}
