/*
 * Tracks the player's snow points and turns them into ball size, broadcasts and the outcome.
 * Snowdrifts and obstacles call ChangeSnowPoints with a signed delta; the total is rescaled,
 * broadcast and clamped to 0..30, and reaching zero kills the player. TargetHouse calls
 * CheckForTargetHouse, which either passes or kills. PlayerDeath runs once, guarded by _isAlive:
 * it plays the death sound, hides the mesh, raises PlayerDie, then destroys the object after 0.2
 * seconds.
 */
using UnityEngine;

public class PlayerSnowPoints : MonoBehaviour
{
    [SerializeField] private float _snowPoints = 10;
    [SerializeField] private MeshRenderer _meshToOff;
    [SerializeField] private audioPlayer _audioSource;
    private bool _isAlive = true;
    private bool _isPassedTargetHouse;

    void Start()
    {
        // Sent in Start, so listeners that subscribed in Awake receive the starting total.
        EventHandler.OnPlayerSnowPointsChanged(_snowPoints);
        ChangeBallScale();
        EventHandler.PlayerWin += TurnOffSnowScr;
        
    }
    private void OnDisable()
    {
        EventHandler.PlayerWin -= TurnOffSnowScr;
    }

    private void TurnOffSnowScr()
    {
        enabled = false;
    }

    public void ChangeSnowPoints(float value)
    {
        if (_isAlive)
        {
            _snowPoints += value;
            ChangeBallScale();
            // This broadcast happens before clamping. For example, 28 + 5 sends 33 and then 30,
            // and 2 - 5 sends -3 and then 0.
            EventHandler.OnPlayerSnowPointsChanged(_snowPoints);

            if (_snowPoints <= 0)
            {
                _snowPoints = 0;
                EventHandler.OnPlayerSnowPointsChanged(_snowPoints);
                PlayerDeath();
            }
            else if (_snowPoints >= 30)
            {
                _snowPoints = 30;
                EventHandler.OnPlayerSnowPointsChanged(_snowPoints);
            }
        }
    }

    public bool CheckForTargetHouse(float requiredValue)
    {
        // Passing needs strictly more points than required: with 10 required, 10 kills and 10.5
        // passes.
        if (_snowPoints - requiredValue > 0)
        {
            _isPassedTargetHouse = true;
        }
        if (_snowPoints - requiredValue <= 0)
        {
            _isPassedTargetHouse = false;
            Debug.Log("СМЭЭРТЬ!");
            PlayerDeath();
        }
        return _isPassedTargetHouse;
    }

    private void ChangeBallScale()
    {
        if (_isAlive)
        {
            // Exactly 9 or 19 matches no branch and keeps the current scale.
            if (_snowPoints < 9)
            {
                transform.localScale = new Vector3(2, 2, 2);
            }
            else if (_snowPoints > 9 && _snowPoints < 19)
            {
                transform.localScale = new Vector3(4, 4, 4);
            }
            else if (_snowPoints > 19)
            {
                transform.localScale = new Vector3(6, 6, 6);
            }
        }
    }

    private void PlayerDeath()
    {
        if(_isAlive)
        {
            _isAlive = false;
            _audioSource.PlayDeathSound();
            _meshToOff.enabled = false;
            EventHandler.OnPlayerDie();
            Destroy(gameObject, 0.2f);
        }
            
    }


}
