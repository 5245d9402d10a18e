/*
 * The goal house. When a Player-tagged object collides while _activeFlag is set, the house asks
 * PlayerSnowPoints whether the points exceed _requiredSnowPoints, and that call kills the player
 * if they don't. On success the coroutine raises PlayerWin, clears _activeFlag so later collisions
 * are ignored, plays sound and particles, and deactivates the house after _timeBeforeDestroy
 * seconds.
 */
using System.Collections;
using UnityEngine;

public class TargetHouse : MonoBehaviour
{
    [SerializeField] private float _requiredSnowPoints;
    [SerializeField] private float _timeBeforeDestroy;
    [SerializeField] private ParticleSystem _deathParticles;
    [SerializeField] private AudioClip _deathSound;

    private bool _activeFlag = true;
    private AudioOther _source;

    void Start()
    {
        _source = FindAnyObjectByType<AudioOther>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Short-circuiting means the check, and any death it causes, runs only for an active house
        // and a Player-tagged object.
        if (_activeFlag && collision.gameObject.CompareTag("Player") && (collision.gameObject.GetComponentInParent<PlayerSnowPoints>().CheckForTargetHouse(_requiredSnowPoints)))
        {
            StartCoroutine(HouseDestruction());
            Debug.Log("Ну это победа");
        }
    }

    public float GetRequiredSnowPoints() { return _requiredSnowPoints; }

    private IEnumerator HouseDestruction()
    {
        EventHandler.OnPlayerWin();
        _activeFlag = false;
        _source.PlayClip(_deathSound);
        _deathParticles.Play();
        yield return new WaitForSeconds(_timeBeforeDestroy);
        gameObject.SetActive(false);
    }

}
