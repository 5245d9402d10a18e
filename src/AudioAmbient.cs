/*
 * On wake, picks one wind clip at random and starts the ambient source playing it.
 */
using UnityEngine;

public class AudioAmbient : MonoBehaviour
{
    [SerializeField] private AudioClip[] _winds;
    [SerializeField] private AudioSource _source;

    private void Awake()
    {
        _source.clip = _winds[Random.Range(0, _winds.Length)];
        _source.Play();
    }
}
