/*
 * Runs a 60-second countdown on two SpriteRenderers when GameCore.OnGameStart fires. It decrements
 * once per second through Invoke and calls NotifyGameOver when the count reaches zero.
 */
using UnityEngine;

/// <summary>
/// 游戏中的时间显示
/// </summary>
public class UITimeRecoder : MonoBehaviour 
{
    public SpriteRenderer leftNum;
    public SpriteRenderer rightNum;
    public Sprite[] number;

    private int m_timeLeft;

    // Use this for initialization
    void Start()
    {
        // Subscribed in Start and removed in OnDestroy, so the static event stops calling this
        // component once it is destroyed.
        GameCore.OnGameStart += HandleOnGameStart;
    }

    void OnDestroy()
    {
        GameCore.OnGameStart -= HandleOnGameStart;
    }

    void HandleOnGameStart()
    {
        m_timeLeft = 60;
        SetNumber(m_timeLeft);
        Invoke("ReduceNum", 1);
    }

    void ReduceNum()
    {
        m_timeLeft--;
        SetNumber(m_timeLeft);

        if (m_timeLeft <= 0)
        {
            GameCore.Instance.NotifyGameOver();
        }
        else
        {
            Invoke("ReduceNum", 1);
        }
    }

    void SetNumber(int i)
    {
        // number needs ten sprites indexed by digit; 59 shows number[5] and number[9].
        leftNum.sprite = number[i / 10];
        rightNum.sprite = number[i % 10];        
    }
}
