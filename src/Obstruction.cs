/*
 * An obstacle that costs the player _hitSnowPoint points when the Player-tagged collider enters
 * its trigger. The coroutine runs up to its wait at once, which disables the listed colliders and
 * plays the death sound through the scene's AudioOther. The points are then taken from
 * PlayerSnowPoints on the player's parents, and the object deactivates after _beforeDieDelay
 * seconds.
 */
using System.Collections;
using UnityEngine;

public class Obstruction : MonoBehaviour
{
    [SerializeField] private float _hitSnowPoint;
    [SerializeField] private float _beforeDieDelay;
    [SerializeField] private Collider[] _cols;
    [SerializeField] private ParticleSystem _deathParticles;
    [SerializeField] private AudioClip _deathSound;
    private AudioOther _source;

    void Start()
    {
      _source = FindAnyObjectByType<AudioOther>();
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(TurnOffObject());
            Debug.Log("ObstructionTrigger - passed");
            // Negated here because ChangeSnowPoints adds its argument.
            other.GetComponentInParent<PlayerSnowPoints>().ChangeSnowPoints(-_hitSnowPoint);
        }
    }
    private IEnumerator TurnOffObject()
    {
        foreach (Collider col in _cols)
        {
            col.enabled = false;
        }
        _source.PlayClip(_deathSound);
        yield return new WaitForSeconds(_beforeDieDelay);
        gameObject.SetActive(false);
    }
}
