/*
 * Pauses the game and shows a hint window on the first Player-tagged trigger entry only; CloseHint
 * hides the window and sets timeScale back to 1.
 */
using UnityEngine;

public class Hint : MonoBehaviour
{
    private bool _isFirstEntry = true;
    [SerializeField] private GameObject _hintWindow;
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player") && _isFirstEntry)
        {
            _isFirstEntry = false;
            _hintWindow.SetActive(true);
            Time.timeScale=0f;
        }
    }
    public void CloseHint()
    {
        _hintWindow.SetActive(false);
        Time.timeScale = 1f;
    }
}
