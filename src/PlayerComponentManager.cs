/*
 * Gives other components the player's serialized PlayerInput and PlayerMovement through read-only
 * properties, all reached through one reference.
 */
using UnityEngine;

public class PlayerComponentManager : MonoBehaviour
{
    [SerializeField] private PlayerInput _playerInputScr;
    [SerializeField] private PlayerMovement _playerMovementScr;

    public PlayerInput PlayerInputScr { get => _playerInputScr;}
    public PlayerMovement PlayerMovementScr { get => _playerMovementScr;}
}
