// Stand-in for Cinemachine's virtual camera: it only holds its lens settings.
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float FarClipPlane;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public LensSettings m_Lens = new LensSettings { FarClipPlane = 1000 };
    }
}
