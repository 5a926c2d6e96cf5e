/*
 * Drives a character's Animator. While the state is idle it queues a random attack half a second
 * later. Each Hit cancels a pending attack and takes one point from the starting HP of 3. It then
 * plays a hit reaction and scores Hit, or at zero plays the death and scores Kill. After death,
 * OnAniformDefeated fires 1 s later and the GameObject is destroyed 2 s after that. Screen clicks
 * from GameCore become OnClick only between PointEnter and PointExit.
 */
using UnityEngine;




public class AnimationController : MonoBehaviour
{
    // Animation names
    private readonly string[] ART_ANIM_NAMES = new string[] { "common1", "common2", "special" };
    private readonly string[] BE_HIT_ANIM_NAMES = new string[] { "behit_e", "behit_n", "behit_s", "behit_w" };
    private readonly string[] BE_HIT_VFX_NAMES = new string[] { "fx_beHit", "fx_beHit2" };
    
    private readonly string DEFEATED = "defeated_1";
    
    // Initialisation
    private readonly int INITIAL_HP = 3;
    

    /// <summary>
    /// Assigned in Awake from the same GameObject, and every trigger uses it.
    /// </summary>
    private Animator m_animator;
    public System.Action OnAniformDefeated;
    public System.Action OnHit;
    public System.Action<string> OnAnimPlayBegin;
    public System.Action OnClick;
    
   
    
    // Data
    private int m_hp;
    // Trigger a random art attack

    public void TriggerRandomAttack()
    {
        // Once HP reaches zero, no more attacks start.
        if (m_hp <= 0)
        {
            return;
        }
        m_animator.CrossFade(GetRandomString(ART_ANIM_NAMES), 0.1f);
    }
    
    // Trigger behit
    public void TriggerBeHit()
    {
        if (m_hp <= 0)
        {
            return;
        }
        PlayEffect.PlayFX(true, GetRandomString(BE_HIT_VFX_NAMES), EffectScene.Fight);
        m_animator.Play(GetRandomString(BE_HIT_ANIM_NAMES));
    }
    
    // Trigger death
    public void TriggerDeath()
    {
        // This has no HP guard; Hit calls it only at the moment HP becomes exactly 0.
        PlayEffect.PlayFX(true, GetRandomString(BE_HIT_VFX_NAMES), EffectScene.Fight);
        
        PlayEffect.PlayFX(true, DEFEATED, EffectScene.Fight);
        m_animator.Play(DEFEATED);
        // The method name string must match NotifyOnAniformDefeated exactly for Invoke to find it.
        Invoke("NotifyOnAniformDefeated", 1f);
        
    }

    // Use this for initialization
    void Awake()
    {
        m_animator = GetComponent<Animator>();
        m_hp = INITIAL_HP;
    }

    void Start()
    {
        // Subscribed here and removed in OnDestroy, so a destroyed controller does not stay in the
        // static event.
        GameCore.OnScreenClicked += HandleOnScreenClicked;
    }

    void OnDestroy()
    {
        GameCore.OnScreenClicked -= HandleOnScreenClicked;
    }
    
    // Static functions
    public static string GetRandomString(string[] strs)
    {
        int length = strs.Length;
        int randomIndex = RandomUtil.GetRandomInt(0, length);
        return strs[randomIndex];
    }
    
    // Watch the animator state
    void Update()
    {
        AnimatorStateInfo state = m_animator.GetCurrentAnimatorStateInfo(0);
        // This check runs every frame while idle. InvokeAttack's IsInvoking guard keeps at most
        // one attack pending.
        if (!m_animator.IsInTransition(0) && state.IsName("idle"))
        {
            InvokeAttack();
        }
    }
    
    private void InvokeAttack()
    {
        if (IsInvoking("TriggerRandomAttack"))
        {
            return;
        }
        Invoke("TriggerRandomAttack", 0.5f);
    }

    private void NotifyOnAniformDefeated()
    {
        if (OnAniformDefeated != null)
        {
            OnAniformDefeated();
        }
        
        // The object is destroyed 3 s after TriggerDeath in total: the 1 s delay plus this 2 s.
        Invoke("CommitSuicide", 2f);
    }
    
    public void Hit()
    {
        if (IsInvoking("TriggerRandomAttack"))
        {
            CancelInvoke("TriggerRandomAttack");
        }
        
        // HP goes 3→2 (hit), 2→1 (hit), 1→0 (death and Kill). Any further hit gives -1, and
        // neither branch runs, so no extra score is added.
        m_hp--;

        if (m_hp == 0)
        {
            TriggerDeath();
            GameCore.Instance.AddScore(ScoreType.Kill);
            return;
        }
        
        if (m_hp > 0)
        {
            TriggerBeHit();
            GameCore.Instance.AddScore(ScoreType.Hit);
        }

    }
    
    private void CommitSuicide()
    {
        Destroy(gameObject);
    }
    
    private void OnHitPoint()
    {
        GameCore.Instance.AddScore(ScoreType.BeHit);
        if (OnHit != null)
        {
            OnHit();
        }
    }
    
    private void OnPlayBegin(string animName)
    {
        if (OnAnimPlayBegin != null)
        {
            OnAnimPlayBegin(animName);
        }
    }
    
    private void TriggerClick()
    {
        if (OnClick != null)
        {
            OnClick();
        }
    }
    
    // Point in
    private bool m_isSelect = false;


    
    public void PointEnter()
    {
        m_isSelect = true;
    }
    
    // Point out
    
    public void PointExit()
    {
        m_isSelect = false;
    }
    
    private void HandleOnScreenClicked()
    {
        // m_isSelect is true only between PointEnter and PointExit.
        if (m_isSelect)
        {
            TriggerClick();
        }
    }

    private void deathComplete()
    {
    	
    }

}
