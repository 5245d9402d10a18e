/*
 * Plays whatever clip it is handed on one serialized AudioSource, replacing the source's previous
 * clip.
 */
using UnityEngine;

public class AudioOther : MonoBehaviour
{
    [SerializeField] private AudioSource _source;
  private void Awake() 
    {
    }

    public void PlayClip(AudioClip clip)
    {
        _source.clip = clip;
        _source.Play();
    }
    
}
