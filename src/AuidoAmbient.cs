using UnityEngine;

public class AuidoAmbient : MonoBehaviour
{
    [SerializeField] private AudioClip[] _winds;
    [SerializeField] private AudioSource _source;

    private void Awake()
    {
        // Random.Range with ints excludes the upper bound, so only the first two wind clips are
        // ever picked; the array needs at least two entries.
        _source.clip = _winds[Random.Range(0, 2)];
        _source.Play();
    }
}
