/*
 * Reacts to EventHandler events by showing the lose, win, restart and return-to-menu windows, each
 * with a sound on one shared AudioSource. The two quick windows also pause the game by setting
 * timeScale to 0. DeactivateSpecialWindow, which is public and takes the window to hide, plays the
 * click, sets timeScale back to 1 and hides that window. Subscriptions last from Awake to
 * OnDestroy, so they stay active while this object is disabled.
 */
using UnityEngine;

public class UI_Window_Handler : MonoBehaviour
{
    [SerializeField] private GameObject _loseWindow;
    [SerializeField] private GameObject _winWindow;
    [SerializeField] private GameObject _quickRestartWindow;
    [SerializeField] private GameObject _quickReturnToMainMenuWindow;
    [SerializeField] private AudioSource _audioSource;
    [SerializeField] private AudioClip _clickSound;
    [SerializeField] private AudioClip _winJingle;
    [SerializeField] private AudioClip _loseJingle;

    private void Awake()
    {
        EventHandler.PlayerDie += ActivateLoseWindow;
        EventHandler.PlayerWin += ActivateWinWindow;
        EventHandler.QuickRestartWindowButtonPressed += ActivateQuickRestartWindow;
        EventHandler.QuickReturnToMainMenuWindowButtonPressed += ActivateQuickReturnToMainMenuWindow;

    }

    private void OnDestroy()
    {
        EventHandler.PlayerDie -= ActivateLoseWindow;
        EventHandler.PlayerWin -= ActivateWinWindow;
        EventHandler.QuickRestartWindowButtonPressed -= ActivateQuickRestartWindow;
        EventHandler.QuickReturnToMainMenuWindowButtonPressed -= ActivateQuickReturnToMainMenuWindow;
    }

    private void ActivateLoseWindow()
    {
        // Assigning a new clip and playing it cuts off whatever the shared source was playing.
        _audioSource.clip = _loseJingle;
        _audioSource.Play();
        _loseWindow.SetActive(true);
    }

    private void ActivateWinWindow()
    {
        _audioSource.clip = _winJingle;
        _audioSource.Play();
        _winWindow.SetActive(true);
    }

    private void ActivateQuickRestartWindow()
    {
        // While the window is already open, repeated presses do nothing, so the click does not
        // replay and the pause is not reapplied.
        if (!_quickRestartWindow.activeInHierarchy)
        {
            _audioSource.clip = _clickSound;
            _audioSource.Play();
            Time.timeScale = 0;
            _quickRestartWindow.SetActive(true);
        }


    }
    private void ActivateQuickReturnToMainMenuWindow()
    {
        if (!_quickReturnToMainMenuWindow.activeInHierarchy)
        {
            _audioSource.clip = _clickSound;
            _audioSource.Play();
            Time.timeScale = 0;
            _quickReturnToMainMenuWindow.SetActive(true);
        }
    }

    public void DeactivateSpecialWindow(GameObject window)
    {
        // Only the assignment is skipped when the click is already loaded; Play still restarts it.
        if (_audioSource.clip != _clickSound)
        {
            _audioSource.clip = _clickSound;
        }
        _audioSource.Play();
        Time.timeScale = 1;
        window.SetActive(false);
    }
}
