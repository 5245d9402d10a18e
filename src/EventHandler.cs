/*
 * Static hub of actions for player death, snow-point changes, win, and the restart and
 * return-to-menu keys. Each On method raises its action only when something is subscribed, so
 * raising with no listeners does nothing. Subscribers add and remove themselves, because these
 * static delegates keep every handler until it is removed.
 */
using UnityEngine;

public static class EventHandler
{
    public static System.Action PlayerDie;
    public static System.Action<float> PlayerSnowPointsChange;
    public static System.Action PlayerWin;
    public static System.Action QuickRestartWindowButtonPressed;
    public static System.Action QuickReturnToMainMenuWindowButtonPressed;

    public static void OnPlayerDie()
    {
        PlayerDie?.Invoke();
    }

    public static void OnPlayerSnowPointsChanged( float value)
    {
        PlayerSnowPointsChange?.Invoke(value);
    }

  
    public static void OnPlayerWin()
    {
        PlayerWin?.Invoke();
    }

    public static void OnQuickRestartWindowButtonPressed()
    {
        QuickRestartWindowButtonPressed?.Invoke();
    }
    public static void OnQuickReturnToMainMenuWindowButtonPressed()
    {
        QuickReturnToMainMenuWindowButtonPressed?.Invoke();
    }
}
