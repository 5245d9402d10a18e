/*
 * Reads keyboard input every frame. The horizontal axis goes to PlayerMovement, and R and Escape
 * raise the restart-window and return-to-menu events. On player death or win the component
 * disables itself, which stops Update and so ends all input.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    private PlayerMovement _playerMovement;
    [SerializeField] private PlayerComponentManager _pcm;

    private void Awake()
    {
        enabled = true;
        // _pcm must be assigned in the Inspector, since Awake reads through it immediately.
        _playerMovement = _pcm.PlayerMovementScr;
        EventHandler.PlayerDie += TurnOffInputScr;
        EventHandler.PlayerWin += TurnOffInputScr;
    }

    private void Update()
    {
        MovePlayer();
        ActivateQuickRestartWindow();
        ActivateQuickReturnToMainMenu();
    }

    /// <summary>
    /// TurnOffInputScr also triggers this, so the subscriptions end at death or win. Re-enabling
    /// does not restore them, because they are only added in Awake.
    /// </summary>
    private void OnDisable()
    {
        EventHandler.PlayerDie -= TurnOffInputScr;
        EventHandler.PlayerWin -= TurnOffInputScr;
    }
    private void MovePlayer()
    {
        // Zero input is skipped, so no force call is made while idle.
        if (Mathf.Abs(Input.GetAxis("Horizontal")) > 0)
        {
            float moveHorizontal = Input.GetAxis("Horizontal");
            _playerMovement.MovePlayer(moveHorizontal);
        }
    }

    private void ActivateQuickRestartWindow()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            EventHandler.OnQuickRestartWindowButtonPressed();
        }
    }
    private void ActivateQuickReturnToMainMenu()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            EventHandler.OnQuickReturnToMainMenuWindowButtonPressed();
        }
    }

    private void TurnOffInputScr()
    {
        enabled = false;
    }
}
