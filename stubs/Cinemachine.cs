// Stand-in for Cinemachine's follow camera, a Unity package that can't be had here: it keeps the
// offset that the scripts set, and moves no camera.
namespace Unity.Cinemachine
{
    public class CinemachineFollow : UnityEngine.Component
    {
        public UnityEngine.Vector3 FollowOffset;
    }
}
