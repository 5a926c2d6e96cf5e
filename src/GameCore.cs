/*
 * Runs the round. Update turns each left-button press into a swoosh sound and the static
 * OnScreenClicked event. StartGame clears the scores, starts the music and spawns an aniform from
 * aniformPrefabs. NotifyGameOver plays the victory sound, destroys the current aniform and logs
 * the three counts. SpawnAniform wires the new aniform's AnimationController events to hit sounds,
 * blood, animation effects and, on defeat, the next spawn.
 */
using UnityEngine;

/// <summary>
/// The round's hub: passes screen clicks on, starts the round, spawns aniforms and keeps the score.
/// The last instance to Awake becomes Instance.
/// </summary>
public class GameCore : MonoBehaviour
{
    public static System.Action OnScreenClicked;
    public static System.Action OnGameStart;

    public GameObject[] aniformPrefabs;

    private static GameCore s_instance;
    private GameObject m_aniform;
    // Counts indexed by ScoreType
    private int[] m_scores = new int[3];

    void Awake()
    {
        s_instance = this;
    }

    public static GameCore Instance
    {
        get
        {
            return s_instance;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            AudioManager.Instance.PlaySwoosh();
            // The event is null while no listener has subscribed; the check keeps the call from
            // throwing.
            if (OnScreenClicked != null)
            {
                OnScreenClicked();
            }
        }
    }

    public void StartGame()
    {
        System.Array.Clear(m_scores, 0, m_scores.Length);
        AudioManager.Instance.PlayBGM();
        SpawnAniform();
        if (OnGameStart != null)
        {
            OnGameStart();
        }
    }

    private void SpawnAniform()
    {
        GameObject aniform = Instantiate(aniformPrefabs[RandomUtil.GetRandomInt(0, aniformPrefabs.Length)]);
        AnimationController controller = aniform.GetComponent<AnimationController>();
        controller.OnClick += () =>
        {
            AudioManager.Instance.PlayHit();
            controller.Hit();
        };
        controller.OnHit += () =>
        {
            AudioManager.Instance.PlayBeHit();
            BloodController.Show();
        };
        controller.OnAnimPlayBegin += animName => PlayEffect.PlayAnimFX(aniform, animName);
        // Each defeat spawns the next aniform and overwrites m_aniform, so NotifyGameOver destroys
        // only the most recent one.
        controller.OnAniformDefeated += SpawnAniform;
        m_aniform = aniform;
    }

    public void AddScore(ScoreType type)
    {
        // Indexed by the enum value; the array's three slots match ScoreType's three members, so
        // Kill, for example, is slot 1.
        m_scores[(int)type]++;
    }

    public void NotifyGameOver()
    {
        AudioManager.Instance.PlayVictory();
        Destroy(m_aniform);
        CLog.Log(string.Format("Game over. Hit: {0}, Kill: {1}, BeHit: {2}",
            m_scores[(int)ScoreType.Hit], m_scores[(int)ScoreType.Kill], m_scores[(int)ScoreType.BeHit]));
    }
}
