// Stand-in for the Unity engine's world components: colliders, rigidbodies and raycasts, cameras and
// renderers (visibility only), audio sources (state only), the animator's parameters and the
// navigation agent. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal bool Live => enabled && !m_Destroyed && gameObject.activeInHierarchy;
    }

    /// <summary>
    /// An axis-aligned box at the object's position.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;

        internal Vector3 Min => transform.position + center - size / 2;
        internal Vector3 Max => transform.position + center + size / 2;
    }

    public class Rigidbody : Component
    {
        private bool m_IsKinematic;

        public Vector3 velocity;

        /// <summary>
        /// A kinematic body does not move by its velocity, which is dropped.
        /// </summary>
        public bool isKinematic
        {
            get => m_IsKinematic;
            set
            {
                m_IsKinematic = value;
                if (value)
                {
                    velocity = Vector3.zero;
                }
            }
        }

        public void MovePosition(Vector3 position) => transform.position = position;

        /// <summary>
        /// A force in the body's own axes, over one fixed step, on a mass of 1.
        /// </summary>
        public void AddRelativeForce(Vector3 force) => velocity += transform.TransformDirection(force) * Time.fixedDeltaTime;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        internal static HashSet<(BoxCollider, BoxCollider)> s_Touching = new HashSet<(BoxCollider, BoxCollider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance);
        }

        /// <summary>
        /// The nearest live collider the ray enters within the distance; a box that holds the
        /// start is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            foreach (BoxCollider box in Boxes())
            {
                float enter = float.MinValue, exit = float.MaxValue;
                float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
                float[] min = { box.Min.x, box.Min.y, box.Min.z }, max = { box.Max.x, box.Max.y, box.Max.z };
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(dir[i]) < 1e-9f)
                    {
                        if (o[i] < min[i] || o[i] > max[i])
                        {
                            exit = float.MinValue;
                        }
                        continue;
                    }
                    float t1 = (min[i] - o[i]) / dir[i], t2 = (max[i] - o[i]) / dir[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter >= 0 && enter <= exit && enter <= maxDistance && enter < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = box, distance = enter };
                }
            }
            return hitInfo.collider != null;
        }

        private static List<BoxCollider> Boxes() => Engine.s_Components.OfType<BoxCollider>().Where(b => b.Live).ToList();

        /// <summary>
        /// One fixed step after FixedUpdate: bodies move, then triggers report their overlaps.
        /// </summary>
        internal static void Step()
        {
            foreach (Rigidbody body in Engine.s_Components.OfType<Rigidbody>().Where(b => !b.isKinematic && b.gameObject.activeInHierarchy).ToList())
            {
                body.transform.position += body.velocity * Time.fixedDeltaTime;
            }
            List<BoxCollider> boxes = Boxes();
            HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b))
                    {
                        string message = s_Touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                        touching.Add((a, b));
                        Engine.SendMessage(a.gameObject, message, b);
                        Engine.SendMessage(b.gameObject, message, a);
                    }
                }
            }
            s_Touching = touching;
        }

        private static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y && aMin.z <= bMax.z && bMin.z <= aMax.z;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float farClipPlane = 1000;

        /// <summary>
        /// The enabled camera tagged "MainCamera".
        /// </summary>
        public static Camera main => Engine.s_Components.OfType<Camera>().FirstOrDefault(c => c.m_Live && c.tag == "MainCamera");

        /// <summary>
        /// True for a point inside the view frustum: fieldOfView high, as wide as the screen's aspect
        /// makes it, out to farClipPlane.
        /// </summary>
        internal bool Sees(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (point - transform.position);
            float height = MathF.Tan(fieldOfView / 2 * Mathf.Deg2Rad) * local.z;
            return local.z > 0 && local.z <= farClipPlane && MathF.Abs(local.y) <= height && MathF.Abs(local.x) <= height * Screen.width / Screen.height;
        }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// True while the object is active and some enabled camera has it in view.
        /// </summary>
        public bool isVisible => gameObject.activeInHierarchy && Engine.s_Components.OfType<Camera>().Any(c => c.m_Live && c.Sees(transform.position));
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// How many times Play was called, for the host to report.
        /// </summary>
        public int PlayCount { get; private set; }

        public void Play()
        {
            isPlaying = true;
            PlayCount++;
        }

        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Every parameter set so far; a trigger stays set, as nothing consumes it here.
        /// </summary>
        public readonly Dictionary<string, bool> Parameters = new Dictionary<string, bool>();

        public void SetTrigger(string name) => Parameters[name] = true;
        public void SetBool(string name, bool value) => Parameters[name] = value;
        public bool GetBool(string name) => Parameters.TryGetValue(name, out bool value) && value;
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Walks straight to its destination at its speed, each frame.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        private Vector3? m_Destination;

        public float speed = 3.5f;
        public bool updateRotation = true;

        public Vector3 velocity { get; private set; }

        public Vector3 destination
        {
            get => m_Destination ?? transform.position;
            set => m_Destination = value;
        }

        internal void Step()
        {
            Vector3 to = destination - transform.position;
            float step = speed * Time.deltaTime;
            if (to.magnitude <= step)
            {
                transform.position = destination;
                velocity = Vector3.zero;
                return;
            }
            velocity = to.normalized * speed;
            transform.position += to.normalized * step;
        }
    }
}
