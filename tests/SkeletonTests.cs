/*
 * Tests the skeleton tools. They record a character's anchor points and added nodes as paths and
 * attributes, and restore them onto another character. They also look anchors up through
 * SkeletonDataMgr and SkeletonDataCfg. The constructor builds a fresh world with a character
 * holding Bip01/Spine and Bip01/Extra. It adds a Body anchor bound to the spine, an anchor with
 * only the path old, and an added node on Extra at local position (1, 2, 3).
 */
using UnityEngine;
using Xunit;

public class SkeletonTests
{
    private readonly GameObject m_character;
    private readonly Skeleton m_skeleton;
    private readonly SkeletonAnchorPoint m_body;
    private readonly TransformNode m_node;

    /// <summary>
    /// A character with an anchor at Bip01/Spine and an added node at Bip01/Extra.
    /// </summary>
    public SkeletonTests()
    {
        Engine.Reset();
        m_character = new GameObject("character");
        // The whole path is created, Bip01 included, as the child count after restoring shows.
        Transform extra = TransformUtil.CreateChildTransform(m_character.transform, "Bip01/Extra", null);
        extra.localPosition = new Vector3(1, 2, 3);
        m_skeleton = Scene.Create<Skeleton>("skeleton");
        m_skeleton.skName = "red";
        m_skeleton.character = m_character;
        m_body = new SkeletonAnchorPoint();
        m_body.position = SkeletonAnchorPosition.Body;
        m_body.transform = TransformUtil.CreateChildTransform(m_character.transform, "Bip01/Spine", null);
        // This anchor has a path but no transform, so recording keeps its path and restoring has
        // to create it.
        SkeletonAnchorPoint lost = new SkeletonAnchorPoint();
        lost.path = "old";
        m_skeleton.anchorPoints = new[] { m_body, lost };
        m_node = new TransformNode();
        m_node.transform = extra;
        m_node.attribute = new TransformAttribute();
        m_skeleton.addedNodes = new[] { m_node };
    }

    [Fact]
    public void RecordSkeletonRecordsPathsAndTheAddedNodesAttributes()
    {
        // Recording turns the anchor's transform into a path relative to the character. It copies
        // the added node's name and local position into its attribute.
        m_skeleton.RecordSkeleton();
        Assert.Equal("Bip01/Spine", m_body.path);
        Assert.Equal("old", m_skeleton.anchorPoints[1].path);
        Assert.Equal("Bip01/Extra", m_node.path);
        Assert.Equal("Extra", m_node.attribute.name);
        Assert.Equal(new Vector3(1, 2, 3), m_node.attribute.localPosition);

        SkeletonData data = m_skeleton.GetSkeletonData();
        Assert.Equal("red", data.skName);
        Assert.Equal("Bip01/Spine", data.anchorPoints[0].path);
        // The data holds a separate attribute object with the same values, not the node's own
        // attribute.
        Assert.NotSame(m_node.attribute, data.attributes[0]);
        Assert.Equal(new Vector3(1, 2, 3), data.attributes[0].localPosition);
    }

    [Fact]
    public void RestoreSkeletonFindsTheNodesOrCreatesTheMissingOnesWithTheRecordedAttributes()
    {
        m_skeleton.RecordSkeleton();
        GameObject other = new GameObject("other");
        Transform spine = TransformUtil.CreateChildTransform(other.transform, "Bip01/Spine", null);
        m_skeleton.character = other;
        // Restoring finds the existing spine, creates Extra with the recorded position, and
        // creates old at the top. The root then has two children, Bip01 and old.
        m_skeleton.RestoreSkeleton();
        Assert.Same(spine, m_body.transform);
        Transform extra = other.transform.Find("Bip01/Extra");
        Assert.Same(extra, m_node.transform);
        Assert.Equal(new Vector3(1, 2, 3), extra.localPosition);
        Assert.Same(other.transform.Find("old"), m_skeleton.anchorPoints[1].transform);
        Assert.Equal(2, other.transform.childCount);
    }

    [Fact]
    public void TheShippedSkeletonCreatesAMissingAnchorOnceAndFindsItAfter()
    {
        SkeletonDataMgr.Instance.Add(50, SkeletonDataMgr.Load("skeleton/red"));
        // The red skeleton asset has a Head anchor the character lacks. The first lookup creates
        // Bip01/Spine/Head, and the second finds it, so the spine keeps one child.
        Transform head = SkeletonDataMgr.Instance.GetSkeletonTransform(m_character, 50, SkeletonAnchorPosition.Head);
        Assert.Same(m_character.transform.Find("Bip01/Spine/Head"), head);
        Assert.Same(head, SkeletonDataMgr.Instance.Get(50).GetAnchorPointTransform(m_character, SkeletonAnchorPosition.Head));
        Assert.Equal(1, m_character.transform.Find("Bip01/Spine").childCount);
        // Root gives the character's own transform. An unregistered index gives null, as does
        // loading a missing asset.
        Assert.Same(m_character.transform, SkeletonDataMgr.Instance.GetSkeletonTransform(m_character, 50, SkeletonAnchorPosition.Root));
        Assert.Null(SkeletonDataMgr.Instance.GetSkeletonTransform(m_character, 51, SkeletonAnchorPosition.Head));
        Assert.Null(SkeletonDataMgr.Load("skeleton/none"));
        // The entry is removed so the shared manager does not keep index 50.
        SkeletonDataMgr.Instance.Remove(50);
    }

    [Fact]
    public void SkeletonDataCfgFindsDataByNameAndTheFirstOfTwoNamesWins()
    {
        m_skeleton.RecordSkeleton();
        SkeletonData first = m_skeleton.GetSkeletonData();
        GameObject go = new GameObject("cfg");
        // AddComponent on an inactive object defers Awake until activation, so m_datas is filled
        // before the component sets itself up.
        go.SetActive(false);
        SkeletonDataCfg cfg = go.AddComponent<SkeletonDataCfg>();
        cfg.m_datas = new[] { first, m_skeleton.GetSkeletonData() };
        go.SetActive(true);
        // Both entries are named red, and the lookup returns the first.
        Assert.Same(first, cfg.GetSkeletonData("red"));
        Assert.Null(cfg.GetSkeletonData("blue"));
        Assert.Same(m_body.transform, cfg.GetSkeletonAnchorPointTransform(m_character, "red", SkeletonAnchorPosition.Body));
    }
}
