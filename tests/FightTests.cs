/*
 * Plays whole rounds of the game on the scene the constructor builds. That scene holds GameCore
 * with the red aniform prefab, the audio sources, the blood overlay, the start button, and two
 * timer displays, one showing digits with sprites and one with materials. A round begins with a
 * click while the pointer is over the start button and spawns one aniform. The tests follow its
 * countdown from 60, its attacks, the hits on it, its defeat and the game-over report.
 * DecorationTests then checks the blood fade and the two moving decorations, each on a fresh
 * world.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests
{
    private readonly GameCore m_core;
    private readonly AudioManager m_audio;
    private readonly UITrigger m_start;
    private readonly UITimeRecoder m_uiTimer;
    private readonly TimeRecoder m_timer;

    /// <summary>
    /// The round's scene, after its first frame.
    /// </summary>
    public FightTests()
    {
        // LoadEffects begins by resetting the engine world, so it comes before anything else is
        // created.
        Scene.LoadEffects();
        m_core = Scene.Create<GameCore>("GameCore");
        m_core.aniformPrefabs = new[] { (GameObject)Resources.Load("aniform/red") };
        m_audio = Scene.Create<AudioManager>("Audio");
        m_audio.bgm = Scene.Create<AudioSource>("bgm", m_audio.gameObject);
        m_audio.beHit = Scene.Create<AudioSource>("beHit", m_audio.gameObject);
        m_audio.hit = Scene.Create<AudioSource>("hit", m_audio.gameObject);
        m_audio.victory = Scene.Create<AudioSource>("victory", m_audio.gameObject);
        m_audio.swoosh = Scene.Create<AudioSource>("swoosh", m_audio.gameObject);
        CreateBlood();
        m_start = Scene.Create<UITrigger>("StartButton");
        m_uiTimer = Scene.Create<UITimeRecoder>("UITimer");
        m_uiTimer.leftNum = Scene.Create<SpriteRenderer>("left", m_uiTimer.gameObject);
        m_uiTimer.rightNum = Scene.Create<SpriteRenderer>("right", m_uiTimer.gameObject);
        // Digit sprites and materials are named 0 to 9 after their index, so Digits can read the
        // shown numbers back from the names.
        m_uiTimer.number = Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString() }).ToArray();
        m_timer = Scene.Create<TimeRecoder>("Timer");
        m_timer.leftNum = Scene.Create<MeshRenderer>("left", m_timer.gameObject);
        m_timer.rightNum = Scene.Create<MeshRenderer>("right", m_timer.gameObject);
        m_timer.numberMaterialList = Enumerable.Range(0, 10).Select(i => new Material { name = i.ToString() }).ToArray();
        // One frame lets the components start up before any test acts.
        Engine.Step(Scene.FRAME);
    }

    internal static BloodItem CreateBlood()
    {
        // It is internal static so DecorationTests can build the same overlay on its own world.
        BloodController controller = Scene.Create<BloodController>("Blood");
        BloodItem item = Scene.Create<BloodItem>("item", controller.gameObject);
        item.blood = Scene.Create<SpriteRenderer>("blood", item.gameObject);
        item.blood2 = Scene.Create<SpriteRenderer>("blood2", item.gameObject);
        controller.bloods = new[] { item.gameObject };
        return item;
    }

    private AnimationController[] Aniforms()
    {
        return UnityEngine.Object.FindObjectsOfType<AnimationController>();
    }

    private AnimationController StartRound()
    {
        // The pointer enters before the click and leaves after the frame. Single asserts that
        // exactly one aniform was spawned.
        m_start.PointerEnter();
        Engine.Click();
        Engine.Step(Scene.FRAME);
        m_start.PointerExit();
        return Aniforms().Single();
    }

    private string Digits()
    {
        // The sprite timer's two digits, a bar, then the material timer's two digits, for example
        // 60|60.
        return m_uiTimer.leftNum.sprite.name + m_uiTimer.rightNum.sprite.name + "|" + m_timer.leftNum.material.name + m_timer.rightNum.material.name;
    }

    private void Click()
    {
        Engine.Click();
        Engine.Step(Scene.FRAME);
    }

    [Fact]
    public void AClickOnTheStartButtonRunsARoundOfSixtySeconds()
    {
        AnimationController aniform = StartRound();
        Assert.Equal("red(Clone)", aniform.name);
        Assert.True(m_audio.bgm.isPlaying);
        Assert.True(m_audio.swoosh.isPlaying);
        Assert.Equal("60|60", Digits());
        // At 1.1 seconds both displays are one second down. At 59 seconds more they show zero, the
        // victory sound plays and the aniform is gone.
        Scene.Run(1.1f);
        Assert.Equal("59|59", Digits());
        string log = Scene.Log(() => Scene.Run(59));
        Assert.Equal("00|00", Digits());
        Assert.True(m_audio.victory.isPlaying);
        Assert.True(aniform == null);
        // Nothing was clicked, so hits and kills are 0. The behit count is left open because the
        // aniform attacks during the round.
        Assert.Contains("Game over. Hit: 0, Kill: 0, BeHit: ", log);
    }

    [Fact]
    public void TheAniformAttacksAndItsAnimationsPlayTheirEffects()
    {
        AnimationController aniform = StartRound();
        Animator animator = aniform.GetComponent<Animator>();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("idle"));
        Scene.Run(0.6f);
        // By now the idle aniform has begun an attack, and the test accepts any of the three.
        // About 0.6 seconds later the hit lands: the beHit sound plays, effects are live and one
        // iTween exists.
        Assert.Contains(new[] { "common1", "common2", "special" }, animator.GetCurrentAnimatorStateInfo(0).IsName);
        Scene.Run(0.6f);
        Assert.True(m_audio.beHit.isPlaying);
        Assert.True(Scene.LiveEffects() > 0);
        Assert.NotNull(UnityEngine.Object.FindObjectsOfType<iTween>().Single());
        // NotifyGameOver can run mid-round, and its report counts the one hit taken.
        Assert.Contains("BeHit: 1", Scene.Log(m_core.NotifyGameOver));
    }

    [Fact]
    public void ThreeHitsDefeatTheAniformAndTheNextOneComes()
    {
        AnimationController first = StartRound();
        // A click before the pointer enters the aniform plays no hit sound.
        Click();
        Assert.False(m_audio.hit.isPlaying);
        first.PointEnter();
        // Each of the two hits plays the hit sound and one of the four behit animations.
        for (int i = 0; i < 2; i++)
        {
            Click();
            Assert.True(m_audio.hit.isPlaying);
            Assert.Contains(new[] { "behit_e", "behit_n", "behit_s", "behit_w" }, first.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName);
            Scene.Run(0.3f);
        }
        // These two clicks leave the aniform in defeated_1. The report at the end counts two hits
        // and one kill.
        Click();
        Click();
        Assert.True(first.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("defeated_1"));
        // One second on, the next aniform has come while the defeated one is still there. Two
        // seconds later the first is destroyed.
        Scene.Run(1);
        Assert.Equal(2, Aniforms().Length);
        Scene.Run(2);
        Assert.True(first == null);
        Assert.Single(Aniforms());
        Assert.Contains("Hit: 2, Kill: 1,", Scene.Log(m_core.NotifyGameOver));
    }

    [Fact]
    public void AHitCancelsThePendingAttack()
    {
        AnimationController aniform = StartRound();
        Engine.Step(Scene.FRAME);
        // One frame into the round, an attack is pending as an Invoke of TriggerRandomAttack, and
        // Hit cancels it.
        Assert.True(aniform.IsInvoking("TriggerRandomAttack"));
        aniform.Hit();
        Assert.False(aniform.IsInvoking("TriggerRandomAttack"));
    }

    [Fact]
    public void TheStartButtonReactsOnlyWhileActive()
    {
        // An inactive button ignores the pointer and the click. Once it is active again, a click
        // alone spawns the aniform, without a new PointerEnter.
        m_start.gameObject.SetActive(false);
        m_start.PointerEnter();
        Click();
        Assert.Empty(Aniforms());
        m_start.gameObject.SetActive(true);
        Click();
        Assert.Single(Aniforms());
    }
}

/// <summary>
/// The blood and the decorations, each on a new world of its own.
/// </summary>
public class DecorationTests
{
    public DecorationTests()
    {
        // xUnit builds a new instance for each test, so every test starts on a reset world.
        Engine.Reset();
    }

    [Fact]
    public void BloodFadesFromOpaqueToClearInHalfASecond()
    {
        BloodItem item = FightTests.CreateBlood();
        BloodController.Show();
        Scene.Run(0.25f);
        // Show makes the blood opaque. Alpha is about half at a quarter second and zero on both
        // sprites after 0.55 seconds.
        Assert.InRange(item.blood.color.a, 0.4f, 0.6f);
        Scene.Run(0.3f);
        Assert.Equal(0, item.blood.color.a);
        Assert.Equal(0, item.blood2.color.a);
    }

    [Fact]
    public void RotateControllerTurnsAfterItsDelay()
    {
        RotateController rotate = Scene.Create<RotateController>("rotate");
        rotate.delay = 1;
        Scene.Run(0.9f);
        // With a delay of 1, nothing has turned at 0.9 seconds. By 2 seconds, forward has turned
        // about y to between 80 and 95 degrees.
        Scene.Near(Vector3.forward, rotate.transform.rotation * Vector3.forward);
        Scene.Run(1.1f);
        Vector3 v = rotate.transform.rotation * Vector3.forward;
        Assert.InRange(Math.Atan2(v.x, v.z) * Mathf.Rad2Deg, 80, 95);
    }

    [Fact]
    public void WaveControllerSwaysAlongItsCurve()
    {
        WaveController wave = Scene.Create<WaveController>("wave");
        wave.endAxis = new Vector3(0, 90, 0);
        wave.duration = 1;
        wave.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        // The curve peaks at 1 halfway through the one-second duration, so near 0.55 seconds the
        // rotation is close to the 90 degree end axis.
        Scene.Run(0.55f);
        Vector3 v = wave.transform.localRotation * Vector3.forward;
        Assert.InRange(Math.Atan2(v.x, v.z) * Mathf.Rad2Deg, 80, 91);
    }
}
