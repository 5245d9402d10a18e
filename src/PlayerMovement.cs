/*
 * Pushes the player's Rigidbody sideways, but only while grounded. Update recomputes the grounded
 * flag every frame with a sphere check against _groundLayer, and MovePlayer, called by
 * PlayerInput, reads that flag. On death or win the component disables itself, which stops the
 * ground check.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField] private Rigidbody _rb;
    [SerializeField] private float _moveSpeed;
    [SerializeField] private LayerMask _groundLayer;
    private bool _isGrounded;

    private void Awake()
    {
        enabled = true;
        EventHandler.PlayerDie += TurnOffMovementScr;
        EventHandler.PlayerWin += TurnOffMovementScr;
    }
    private void Update()
    {
       // The radius follows the ball's x scale plus a 0.1 margin; for example, scale 4 checks a
       // 4.1 sphere around the centre.
       float distance = transform.localScale.x + 0.1f;
       _isGrounded = Physics.CheckSphere(transform.position, distance, _groundLayer);
       
    }
    private void OnDisable()
    {
        EventHandler.PlayerDie -= TurnOffMovementScr;
        EventHandler.PlayerWin -= TurnOffMovementScr;
    }

    public void MovePlayer(float horizontalInput)
    {
        if(_isGrounded)
        {
            
            // VelocityChange adds horizontalInput * _moveSpeed to the x velocity regardless of
            // mass, on every frame the input is held.
            Vector2 movement = new Vector2(horizontalInput * _moveSpeed, 0);
            _rb.AddForce(movement, ForceMode.VelocityChange);
        }
    }

    private void TurnOffMovementScr()
    {
        enabled = false;
    }
}
