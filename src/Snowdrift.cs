/*
 * A snowdrift that gives the player _giveSnowPoints when the Player-tagged collider enters its
 * trigger. The coroutine runs up to its wait at once, which disables the listed mesh colliders and
 * plays the pickup sound through the scene's AudioOther. The points are then added to
 * PlayerSnowPoints on the player's parents, and the drift deactivates after _beforeDieDelay
 * seconds.
 */
using System.Collections;
using UnityEngine;
public class Snowdrift : MonoBehaviour
{
    [SerializeField] private float _giveSnowPoints;
    [SerializeField] private float _beforeDieDelay;
    [SerializeField] private ParticleSystem _deathParticles;
    [SerializeField] private AudioClip _deathSound;
    [SerializeField] private MeshCollider[] _cols;
    private AudioOther _source;

    void Start()
    {
        _source = FindAnyObjectByType<AudioOther>();
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player")) 
        {
            StartCoroutine(TurnOffThisObject());
            Debug.Log("SnowdriftTrigger - passed");
            other.GetComponentInParent<PlayerSnowPoints>().ChangeSnowPoints(_giveSnowPoints);
        }
    }

    private IEnumerator TurnOffThisObject()
    {
        foreach (MeshCollider col in _cols)
        {
            col.enabled = false;
        }

        _source.PlayClip(_deathSound);
        yield return new WaitForSeconds(_beforeDieDelay);
        gameObject.SetActive(false);
    }
}
