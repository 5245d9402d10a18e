/*
 * Plays the player's death clip on its own AudioSource. Disabling on PlayerDie does not block
 * PlayDeathSound, which PlayerSnowPoints calls just before raising that event.
 */
using UnityEngine;

public class audioPlayer : MonoBehaviour
{
    [SerializeField] private AudioSource _source;
    [SerializeField] private AudioClip _playerDeathSound;
    
    private void Awake()
    {
        EventHandler.PlayerDie += DeactivateScr;
    }

   
    private void OnDestroy()
    {
        EventHandler.PlayerDie -= DeactivateScr;
    }

    private void DeactivateScr()
    {
        enabled = false;
    }

    public void PlayDeathSound()
    {
        _source.clip = _playerDeathSound;
        _source.Play();
    }
}
