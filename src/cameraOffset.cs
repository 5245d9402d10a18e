/*
 * Moves the Cinemachine follow height up as snow points grow, matching the ball's three sizes.
 */
using Unity.Cinemachine;
using UnityEngine;

public class cameraOffset : MonoBehaviour
{
    [SerializeField] private CinemachineFollow _camera;

    private void Awake()
    {
        EventHandler.PlayerSnowPointsChange += ChangeFollowOffset;
    }

    private void OnDestroy()
    {
        EventHandler.PlayerSnowPointsChange -= ChangeFollowOffset;
    }

    private void ChangeFollowOffset(float snowValue)
    {
        // Below 9 gives 4, between 9 and 19 exclusive gives 6, and above 19 gives 8; exactly 9 or
        // 19 leaves the offset unchanged.
        if (snowValue < 9)
        {
            _camera.FollowOffset.y = 4;
        }
        else if (snowValue > 9 && snowValue < 19)
        {
            _camera.FollowOffset.y = 6;
        }
        else if (snowValue > 19)
        {
            _camera.FollowOffset.y = 8;
        }
        
    }
}
