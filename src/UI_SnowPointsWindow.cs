/*
 * HUD text. Awake writes the first TargetHouse's requirement plus one and subscribes to snow-point
 * changes, which rewrite the current total. Awake runs before PlayerSnowPoints.Start, so the
 * starting total is caught.
 */
using TMPro;
using UnityEngine;

public class UI_SnowPointsWindow : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI _playerSnowPoints;
    [SerializeField] private TextMeshProUGUI _requiredSnowPoints;

    private void Awake()
    {
        float requiredSnowPoints = FindAnyObjectByType<TargetHouse>().GetRequiredSnowPoints();
        // For example, required 10 shows 11, since the house needs strictly more than 10.
        _requiredSnowPoints.text = $"Необходимо: {(requiredSnowPoints + 1)}\n R для перезапуска";
        EventHandler.PlayerSnowPointsChange += ChangePlayerSnowPointsText;
    }

    private void OnDestroy()
    {
        EventHandler.PlayerSnowPointsChange -= ChangePlayerSnowPointsText;
    }

    private void ChangePlayerSnowPointsText(float value)
    {
        _playerSnowPoints.text = $"Текущее количество снежных очков: {value}\n ESC для выхода в меню";
    }
}
