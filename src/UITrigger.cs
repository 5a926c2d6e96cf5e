/*
 * Starts the game on a screen click only while the pointer is over this element, as tracked by
 * PointerEnter and PointerExit.
 */
using UnityEngine;

/// <summary>
/// UI事件触发处理
/// </summary>
public class UITrigger : MonoBehaviour 
{
    private bool m_selected = false;

    public void PointerEnter()
    {
        m_selected = true;
    }

    public void PointerExit()
    {
        m_selected = false;
    }

    void OnEnable()
    {
        // A disabled trigger is unsubscribed from the event and ignores clicks.
        GameCore.OnScreenClicked += HandleOnScreenClicked;
    }

    void OnDisable()
    {
        GameCore.OnScreenClicked -= HandleOnScreenClicked;
    }

    void HandleOnScreenClicked()
    {
        if (m_selected)
        {
            GameCore.Instance.StartGame();
        }
    }
}
