/*
 * Tests the effect system on a fresh engine world built by Scene.LoadEffects. The tests cover the
 * tables loaded at start, playing effects by name and by animation, and how effects end. They also
 * cover the choice of layer and parent, and stopping effects by id, object, name, type, category
 * and scene. The helpers FXDNS and EffectRotateParam, and the hooks that pass speed and activation
 * on to effect behaviours, are tested last. Most tests step a frame before looking an effect up.
 * Scene.LiveEffects counts the EffectComponent objects still in the world.
 */
using UnityEngine;
using Xunit;

public class EffectTests
{
    /// <summary>
    /// Records the speed and activation that FX Maker passes on.
    /// </summary>
    public class EffectProbe : NcEffectBehaviour
    {
        /// <summary>
        /// The speed rate most recently passed to OnUpdateEffectSpeed.
        /// </summary>
        public float rate;
        /// <summary>
        /// Starts as true, so a false value can only come from OnSetActiveRecursively.
        /// </summary>
        public bool active = true;

        public override void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime)
        {
            rate = fSpeedRate;
        }

        public override void OnSetActiveRecursively(bool bActive)
        {
            active = bActive;
        }
    }

    /// <summary>
    /// Every effect built here uses the fx/placeholder prefab. Its clones are named
    /// placeholder(Clone), the name later asserts look for.
    /// </summary>
    private static EffectData Data(string name, EffectPlayType playType)
    {
        EffectData data = new EffectData();
        data.name = name;
        data.prefab = (GameObject)Resources.Load("fx/placeholder");
        data.playType = playType;
        return data;
    }

    /// <summary>
    /// The event plays in the Fight scene at speed 1. A null role means there is no target object,
    /// and delay holds the event back that many seconds.
    /// </summary>
    private static EffectEvent CreateFX(GameObject role, EffectData data, float delay = 0)
    {
        EffectPlayData playData = new EffectPlayData();
        playData.speedRate = 1;
        playData.scene = EffectScene.Fight;
        return EffectEvent.EventCreateFX(role, null, data, playData, delay);
    }

    [Fact]
    public void TheSetupLoadsEachAniformsTablesAtStart()
    {
        // After LoadEffects, the fight table holds two effects and there is a skeleton for index 3
        // but none for the fight index. There is also effect data and animation rows for each
        // aniform. All of these are loaded in the setup frame.
        Scene.LoadEffects();
        Assert.Equal(2, EffectModule.Instance.GetFXCfg().Count);
        Assert.Equal("red", SkeletonDataMgr.Instance.Get(3).skName);
        Assert.Null(SkeletonDataMgr.Instance.Get(EffectConst.ANIFORM_INDEX_FIGHT));
        Assert.Equal(EffectPlayType.DURATION, EffectDataCfgMgr.Instance.GetData(EffectConst.ANIFORM_INDEX_FIGHT, EffectConst.FX_DIE1).playType);
        Assert.True(EffectDataCfgMgr.Instance.GetData(3, "fx_red_attack").isFollow);
        // These are the delays, 0 and 0.5 seconds, that the anchor test further down waits on.
        Assert.Equal(new[] { 0f, 0.5f }, AFCfgMgr.Instance.Get(3, "special").fxDelays);
    }

    [Fact]
    public void ASceneEffectPlaysOnItsLayerAndEndsAfterItsCount()
    {
        EffectMgr manager = Scene.LoadEffects();
        // With true as the first argument, the clone is expected on the UI layer. It sits as the
        // first child of a root named FX.
        long id = PlayEffect.PlayFX(true, EffectConst.FX_BEHIT, EffectScene.Fight);
        Engine.Step(Scene.FRAME);
        Transform root = manager.FindEffect(id).GetTransform();
        Assert.Equal("FX", root.name);
        Assert.Equal("placeholder(Clone)", root.GetChild(0).name);
        Assert.Equal(LayerMask.NameToLayer("UI"), root.GetChild(0).gameObject.layer);
        // At 1.1 seconds the effect has ended: both its entry in the manager and every
        // EffectComponent are gone.
        Scene.Run(1.1f);
        Assert.Null(manager.FindEffect(id));
        Assert.Equal(0, Scene.LiveEffects());
    }

    [Fact]
    public void ADurationEffectRemakesItsPrefabUntilItsDurationEnds()
    {
        EffectMgr manager = Scene.LoadEffects();
        // The setup test shows FX_DIE1 has the DURATION play type.
        long id = PlayEffect.PlayFX(false, EffectConst.FX_DIE1, EffectScene.Fight);
        Engine.Step(Scene.FRAME);
        Transform first = manager.FindEffect(id).GetTransform().GetChild(0);
        Scene.Run(1.5f);
        // The == operator is used because a destroyed Unity object compares equal to null while
        // the reference still exists, so Assert.Null would fail. By this point a new clone has
        // replaced the first under the same root.
        Assert.True(first == null);
        Assert.True(manager.FindEffect(id).GetTransform().GetChild(0) != null);
        Scene.Run(0.6f);
        Assert.Null(manager.FindEffect(id));
        Assert.Equal(0, Scene.LiveEffects());
    }

    [Fact]
    public void ALoopEffectIsRemadeUntilStoppedById()
    {
        EffectMgr manager = Scene.LoadEffects();
        // A LOOP effect with no target stays alive through three seconds, as one EffectComponent.
        long id = manager.AddEvent(CreateFX(null, Data("loop", EffectPlayType.LOOP)));
        Scene.Run(3);
        Assert.Equal(1, Scene.LiveEffects());
        // The delete runs inside Log so the last assert can check that removing a live loop logs
        // no error.
        string log = Scene.Log(() =>
        {
            manager.AddEvent(EffectEvent.EventDelFX(id, 0));
            Scene.Run(0.1f);
        });
        Assert.Null(manager.FindEffect(id));
        Assert.Equal(0, Scene.LiveEffects());
        // The prefab clone itself must be gone, not only the EffectComponent.
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "placeholder(Clone)");
        Assert.DoesNotContain("Error", log);
    }

    [Fact]
    public void AnEffectWithNoLayerTakesItsTargetsLayer()
    {
        EffectMgr manager = Scene.LoadEffects();
        GameObject role = new GameObject("role");
        // The play data chooses no layer, so the root and its clone both take the target's layer
        // 4.
        role.layer = 4;
        long id = manager.AddEvent(CreateFX(role, Data("a", EffectPlayType.LOOP)));
        Engine.Step(Scene.FRAME);
        Transform root = manager.FindEffect(id).GetTransform();
        Assert.Equal(4, root.gameObject.layer);
        Assert.Equal(4, root.GetChild(0).gameObject.layer);
    }

    [Fact]
    public void AnUnknownEffectNameIsLoggedAndNothingIsQueued()
    {
        Scene.LoadEffects();
        long id = -1;
        // id starts at -1, so the assert on 0 shows that PlayFX returned 0 for the unknown name.
        string log = Scene.Log(() => id = PlayEffect.PlayFX(false, "fx_none", EffectScene.Fight));
        Assert.Equal(0, id);
        Assert.Contains("fx_none", log);
        Engine.Step(Scene.FRAME);
        // Stepping a frame shows that nothing was queued for later creation.
        Assert.Equal(0, Scene.LiveEffects());
    }

    [Fact]
    public void AnEffectIsStoppedByItsObjectAndName()
    {
        EffectMgr manager = Scene.LoadEffects();
        GameObject role = new GameObject("role");
        GameObject other = new GameObject("other");
        // Two loops share the name a on different objects. A delete by role and name must leave
        // the other one running.
        manager.AddEvent(CreateFX(role, Data("a", EffectPlayType.LOOP)));
        manager.AddEvent(CreateFX(other, Data("a", EffectPlayType.LOOP)));
        Engine.Step(Scene.FRAME);
        manager.AddEvent(EffectEvent.EventDelFX(role, "a", 0));
        Engine.Step(Scene.FRAME);
        Assert.Null(manager.FindEffect(role, "a"));
        Assert.NotNull(manager.FindEffect(other, "a"));
    }

    [Fact]
    public void AnAnimationPlaysItsEffectsAtTheSkeletonAnchorsAfterTheirDelays()
    {
        EffectMgr manager = Scene.LoadEffects();
        // Only the object's name, red(Clone), links it to the red aniform; it has no components
        // and no children.
        GameObject aniform = new GameObject("red(Clone)");
        aniform.transform.position = new Vector3(2, 0, 0);
        PlayEffect.PlayAnimFX(aniform, "special");
        Engine.Step(Scene.FRAME);
        Transform special = manager.FindEffect(aniform, "fx_red_special").GetTransform();
        // The special effect has no parent but sits at the Head anchor's world position. That
        // anchor did not exist on the bare object before the call.
        Assert.Null(special.parent);
        Scene.Near(aniform.transform.Find("Bip01/Spine/Head").position, special.position);
        // fx_red_attack appears only after its 0.5 second delay, parented to Bip01/Spine. The
        // setup test shows its data has isFollow set.
        Assert.Null(manager.FindEffect(aniform, "fx_red_attack"));
        Scene.Run(0.5f);
        Transform attack = manager.FindEffect(aniform, "fx_red_attack").GetTransform();
        Assert.Equal(aniform.transform.Find("Bip01/Spine"), attack.parent);
    }

    [Fact]
    public void EffectsAreStoppedByTypeCategoryAndSceneAndQueuedOnesDropped()
    {
        EffectMgr manager = Scene.LoadEffects();
        GameObject role = new GameObject("role");
        EffectData buff = Data("buff", EffectPlayType.LOOP);
        buff.type = EffectType.Buff;
        EffectData ui = Data("ui", EffectPlayType.LOOP);
        ui.category = EffectCategory.UI;
        // The three loops on one role differ only in type or category. A fourth is held back one
        // second, so it is still queued when the stops run.
        foreach (EffectData data in new[] { buff, ui, Data("normal", EffectPlayType.LOOP) })
        {
            manager.AddEvent(CreateFX(role, data));
        }
        manager.AddEvent(CreateFX(role, Data("queued", EffectPlayType.LOOP), 1));
        Engine.Step(Scene.FRAME);
        manager.StopEffectsByType(role, EffectType.Buff);
        Assert.Null(manager.FindEffect("buff"));
        Assert.NotNull(manager.FindEffect("ui"));
        manager.StopEffectsByCategory(role, EffectCategory.UI);
        Assert.Null(manager.FindEffect("ui"));
        Assert.NotNull(manager.FindEffect("normal"));
        // A null object still stops normal, which was created on role.
        manager.StopEffectsByScene(null, EffectScene.Fight, false);
        Assert.Null(manager.FindEffect("normal"));
        // Dropping the queued create event means nothing appears when its one-second delay passes.
        manager.RemoveEvents(role, EffectEventType.CREATE_FX, EffectScene.All, true);
        Scene.Run(1.1f);
        Assert.Equal(0, Scene.LiveEffects());
        manager.Clear();
        // After Clear, the next id handed out is 1.
        Assert.Equal(1, manager.AddEvent(EffectEvent.EventDelFX(9, 0)));
    }

    [Fact]
    public void EffectTablesFindDataByNameAndIndexAndTheFirstOfOneNameWins()
    {
        Engine.Reset();
        EffectDataCfg cfg = Scene.Create<EffectDataCfg>("cfg");
        // Two entries are named a. The lookup by name keeps the first, a COUNT entry, while index
        // 2 still reaches the LOOP entry, and Prepare logs a same key message.
        cfg.m_datas = new[] { Data("a", EffectPlayType.COUNT), Data("b", EffectPlayType.COUNT), Data("a", EffectPlayType.LOOP) };
        Assert.Contains("same key", Scene.Log(cfg.Prepare));
        Assert.Equal(EffectPlayType.COUNT, cfg.GetData("a").playType);
        Assert.Equal(EffectPlayType.LOOP, cfg.GetData(2).playType);
        // Index 3 is one past the three entries.
        Assert.Null(cfg.GetData(3));
        Assert.Null(cfg.GetData("c"));
    }

    [Fact]
    public void CopyTakesAnInclusiveRangeAndStopsAtTheFirstIndexOutOfRange()
    {
        Engine.Reset();
        EffectDataCfg src = Scene.Create<EffectDataCfg>("src");
        src.m_datas = new[] { Data("a", EffectPlayType.COUNT), Data("b", EffectPlayType.COUNT), Data("c", EffectPlayType.COUNT) };
        EffectDataCfg dst = Scene.Create<EffectDataCfg>("dst");
        dst.m_datas = new[] { Data("x", EffectPlayType.LOOP), Data("y", EffectPlayType.LOOP) };
        // The range is inclusive: source 1 to 2 copies b and c into destination slots 0 and 1.
        Assert.True(dst.Copy(src, 1, 2, 0));
        Assert.Equal("b", dst.GetData(0).name);
        Assert.Equal("c", dst.GetData(1).name);
        // Source 0 to 2 starting at slot 1 writes a into slot 1. Slot 2 does not exist, so Copy
        // stops there and returns false, with a already written.
        Assert.False(dst.Copy(src, 0, 2, 1));
        Assert.Equal("a", dst.GetData(1).name);
        // c goes into slot 0, then source index 3 is out of range and Copy returns false.
        Assert.False(dst.Copy(src, 2, 3, 0));
        Assert.Equal("c", dst.GetData(0).name);
        // A reversed range, 2 to 1, returns true.
        Assert.True(dst.Copy(src, 2, 1, 0));
    }

    [Fact]
    public void FXDNSGivesAnAniformsRealEffectNameAndFallsBackToTheNameGiven()
    {
        EffectMgr manager = Scene.LoadEffects();
        FXDNSItem.FXDNSItemPart part = new FXDNSItem.FXDNSItemPart();
        part.fxRealName = "fx_red_special";
        part.aniformIndex = FXDNSItem.AniformIndex.Red;
        FXDNSItem item = new FXDNSItem();
        item.fxName = "fx_red_attack";
        item.parts = new[] { part };
        FXDNS dns = EffectModule.Instance.fxDNS;
        dns.items = new[] { item };
        // The item renames fx_red_attack only for the Red part. Index 9, and a name with no item,
        // both give back the name passed in. Playing common1 on a red aniform then yields
        // fx_red_special, so animation effects go through this lookup.
        Assert.Equal("fx_red_attack", dns.GetRealFXName("fx_red_attack", 9));
        Assert.Equal("fx_other", dns.GetRealFXName("fx_other", 3));
        GameObject aniform = new GameObject("red(Clone)");
        PlayEffect.PlayAnimFX(aniform, "common1");
        Engine.Step(Scene.FRAME);
        Assert.NotNull(manager.FindEffect(aniform, "fx_red_special"));
    }

    [Fact]
    public void TheRotateParamTurnsTheRootAndTheSpeedReachesTheEffectsBehaviours()
    {
        EffectMgr manager = Scene.LoadEffects();
        // A parameter of 0 gives no rotate param at all.
        Assert.Null(EffectRotateParam.CreateEffectRotateParam(0));
        EffectData data = Data("turn", EffectPlayType.LOOP);
        data.enableGameRotate = true;
        EffectEvent e = CreateFX(null, data);
        e.playData.rotateParam = EffectRotateParam.CreateEffectRotateParam(1);
        e.playData.speedRate = 2;
        long id = manager.AddEvent(e);
        Engine.Step(Scene.FRAME);
        // Parameter 1 with enableGameRotate turns the root so its x axis points to (0.7071,
        // 0.7071, 0), a 45 degree turn about z.
        Scene.Near(new Vector3(0.7071f, 0.7071f, 0), manager.FindEffect(id).GetTransform().rotation * new Vector3(1, 0, 0));

        GameObject effect = new GameObject("effect");
        EffectProbe link = Scene.Create<EffectProbe>("link");
        // The link made here is the path by which speed and activation changes on effect reach the
        // probe. Deactivation also turns off the probe's own object.
        NcDetachObject.Create(effect, link.gameObject);
        Effect.AdjustSpeedRuntime(effect, 2);
        Assert.Equal(2, link.rate);
        NsEffectManager.SetActiveRecursively(effect, false);
        Assert.False(link.active);
        Assert.False(link.gameObject.activeSelf);
    }

    [Fact]
    public void NcDontActiveRemovesItsObject()
    {
        Engine.Reset();
        NcDontActive dontActive = Scene.Create<NcDontActive>("dontActive");
        Engine.Step(Scene.FRAME);
        // NcDontActive removes its object within the first frame. The == null check is used
        // because a destroyed Unity object reads as null that way.
        Assert.True(dontActive.gameObject == null);
    }
}
