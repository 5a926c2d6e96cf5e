/*
 * Runs a 60-second countdown on two MeshRenderers by swapping digit materials. It starts on
 * GameCore.OnGameStart and reports game over when the count reaches zero.
 */
using UnityEngine;

public class TimeRecoder : MonoBehaviour 
{

    public MeshRenderer leftNum;
    public MeshRenderer rightNum;
    public Material[] numberMaterialList;

    private int m_timeLeft;

	// Use this for initialization
	void Start () 
    {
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
        // Each ReduceNum call schedules the next one a second later until the count reaches zero.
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
        // numberMaterialList needs ten materials indexed by digit; 60 shows materials 6 and 0.
        leftNum.material = numberMaterialList[i / 10];
        rightNum.material = numberMaterialList[i % 10];
    }
}
