/*
 * xUnit tests for the TransformUtil hierarchy helpers, VectorUtil, RandomUtil and
 * AniformInfo.GetAniformInfo. xUnit builds a new instance for each test, so each test runs
 * Engine.Reset and gets its own root transform. Tests build their hierarchies under that root from
 * slash-separated paths through Create, then check poses, layers, activity and lookups.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class UtilTests
{
    private readonly Transform m_root;

    public UtilTests()
    {
        Engine.Reset();
        m_root = new GameObject("root").transform;
    }

    private Transform Create(string path)
    {
        // Passing null attributes creates every missing node on the path with no attributes
        // applied.
        return TransformUtil.CreateChildTransform(m_root, path, null);
    }

    [Fact]
    public void RelativePathsGoBothWays()
    {
        Transform c = Create("a/b/c");
        Assert.Equal("a/b/c", TransformUtil.CalRelativePath(m_root, c));
        // An empty path maps to the root itself in both directions, while a null root or an
        // unknown segment like "x" yields null.
        Assert.Equal("", TransformUtil.CalRelativePath(m_root, m_root));
        Assert.Null(TransformUtil.CalRelativePath(null, c));
        Assert.Same(c, TransformUtil.FindChildTransform(m_root, "a/b/c"));
        Assert.Same(m_root, TransformUtil.FindChildTransform(m_root, ""));
        Assert.Null(TransformUtil.FindChildTransform(m_root, null));
        Assert.Null(TransformUtil.FindChildTransform(m_root, "a/x"));
    }

    [Fact]
    public void CreateChildTransformMakesOnlyTheMissingNodesWithTheirAttributes()
    {
        Transform a = Create("a");
        a.localPosition = new Vector3(1, 0, 0);
        TransformAttribute attribute = new TransformAttribute();
        attribute.name = "b";
        attribute.localPosition = new Vector3(0, 2, 0);
        attribute.localRotation = Quaternion.identity;
        attribute.localScale = Vector3.one;
        // Only "b" is missing, so only it is created and gets its attribute entry (keyed by node
        // name); the existing "a" keeps (1,0,0) and the root still has one child.
        Transform b = TransformUtil.CreateChildTransform(m_root, "a/b", new Dictionary<string, TransformAttribute> { { "b", attribute } });
        Assert.Same(a, b.parent);
        Assert.Equal(new Vector3(1, 0, 0), a.localPosition);
        Assert.Equal(new Vector3(0, 2, 0), b.localPosition);
        Assert.Equal(1, m_root.childCount);
    }

    [Fact]
    public void AttachChildKeepsTheLocalOrTheWorldPose()
    {
        Transform p1 = Create("p1");
        p1.localPosition = new Vector3(1, 0, 0);
        Transform p2 = Create("p2");
        p2.localPosition = new Vector3(0, 5, 0);
        Transform child = Create("p1/child");
        child.localPosition = new Vector3(1, 0, 0);
        // The child sits at local (1,0,0); with true it keeps that local pose under p2 at (0,5,0),
        // giving world (1,5,0).
        TransformUtil.AttachChild(p2, child, true);
        Scene.Near(new Vector3(1, 5, 0), child.position);
        // With false the world point (1,5,0) is kept, so under p1 at (1,0,0) the local position
        // becomes (0,5,0).
        TransformUtil.AttachChild(p1, child, false);
        Scene.Near(new Vector3(0, 5, 0), child.localPosition);
        // The first argument receives the children of the second, again keeping world position.
        TransformUtil.MoveChildrenTo(p2, p1, false);
        Assert.Same(p2, child.parent);
        Scene.Near(new Vector3(1, 5, 0), child.position);
        TransformUtil.DetachParent(child);
        Assert.Null(child.parent);
        Scene.Near(new Vector3(1, 5, 0), child.position);
    }

    [Fact]
    public void LayersActivityAndChildListsReachTheRightChildren()
    {
        Transform b = Create("b");
        Transform a1 = Create("a/a1");
        // True applies layer 5 to the whole subtree, then false changes only the root to 2, so a1
        // stays 5.
        TransformUtil.SetLayer(m_root, 5, true);
        TransformUtil.SetLayer(m_root, 2, false);
        Assert.Equal(2, m_root.gameObject.layer);
        Assert.Equal(5, a1.gameObject.layer);
        // All root children except those listed are deactivated, so "a" goes inactive and "b"
        // stays active.
        TransformUtil.SetChildrenActive(m_root.gameObject, false, new List<GameObject> { b.gameObject });
        Assert.False(a1.parent.gameObject.activeSelf);
        Assert.True(b.gameObject.activeSelf);
        Assert.Equal(new[] { "a", "b" }, TransformUtil.GetChildren(m_root, true, false).Select(t => t.name));
        // With the last flag true only the still-active "b" is returned.
        Assert.Equal(new[] { b }, TransformUtil.GetChildren(m_root, true, true));
    }

    [Fact]
    public void FindChildSearchesDepthFirstOnPartOfTheName()
    {
        Transform handL = Create("x/hand_l");
        Create("y_hand");
        // "x" is searched before "y_hand", and its child "hand_l" contains "hand", so the
        // depth-first partial match returns it first.
        Assert.Same(handL, TransformUtil.FindChild(m_root, "hand"));
        Assert.Null(TransformUtil.FindChild(m_root, ""));
        Assert.Null(TransformUtil.FindChild(null, "hand"));
    }

    [Fact]
    public void CopyToAddsACopyAtTheTargetsOriginAndClearChildrenRemovesIt()
    {
        m_root.gameObject.layer = 4;
        m_root.localPosition = new Vector3(3, 0, 0);
        GameObject template = new GameObject("template");
        template.transform.localPosition = new Vector3(9, 9, 9);
        template.transform.localScale = new Vector3(2, 2, 2);
        TransformUtil.CreateChildTransform(template.transform, "part", null);
        // The copy is parented to the root at local zero despite the template's (9,9,9), keeps
        // scale (2,2,2) and takes the root's layer 4 down to "part".
        GameObject copy = TransformUtil.CopyTo(m_root.gameObject, template);
        Assert.Same(m_root, copy.transform.parent);
        Assert.Equal(Vector3.zero, copy.transform.localPosition);
        Assert.Equal(new Vector3(2, 2, 2), copy.transform.localScale);
        Assert.Equal(4, copy.transform.Find("part").gameObject.layer);
        Assert.Null(TransformUtil.CopyTo(null, template));
        TransformUtil.ClearChildren(m_root);
        Assert.Equal(0, m_root.childCount);
        // Unity's == reports a destroyed object as null, so this checks the copy was destroyed.
        Assert.True(copy == null);
    }

    [Fact]
    public void TransformPointMovesAPointBetweenSpaces()
    {
        Transform a = Create("a");
        a.localPosition = new Vector3(1, 0, 0);
        Transform b = Create("b");
        b.localPosition = new Vector3(0, 0, 5);
        b.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
        // (1,0,0) in a is world (2,0,0), which is (2,0,-5) from b; undoing b's 90° turn about y
        // gives (5,0,2) in b's space.
        Scene.Near(new Vector3(5, 0, 2), TransformUtil.TransformPoint(a, new Vector3(1, 0, 0), b));
    }

    [Fact]
    public void VectorUtilFindsPointsAroundATarget()
    {
        // The offset from (10,1,10) to (13,4,10) is (3,3,0); turning its flat part 90° about y and
        // setting its length to 2 gives (0,_,-2), so the expected point is (10,4,8).
        Scene.Near(new Vector3(10, 4, 8), VectorUtil.RotateAround(new Vector3(13, 4, 10), new Vector3(10, 1, 10), 90, 2));
        float distance;
        // The flat distance 5 minus 2 leaves 3, giving (3,1,0) at the second point's height; in
        // the next call 5 minus 7 is -2, beyond the second point.
        Scene.Near(new Vector3(3, 1, 0), VectorUtil.CalculatePoint(new Vector3(5, 3, 0), new Vector3(0, 1, 0), 2, out distance));
        Assert.Equal(3, distance);
        Scene.Near(new Vector3(-2, 0, 0), VectorUtil.CalculatePoint(new Vector3(5, 0, 0), Vector3.zero, 7, out distance));
    }

    [Fact]
    public void RandomByWeightNeverPicksAZeroWeight()
    {
        // An empty list or all-zero weights give -1; with only index 1 weighted, 50 draws all
        // return 1.
        Assert.Equal(-1, RandomUtil.RandomByWeight(new List<int>()));
        Assert.Equal(-1, RandomUtil.RandomByWeight(new List<int> { 0, 0 }));
        for (int i = 0; i < 50; i++)
        {
            Assert.Equal(1, RandomUtil.RandomByWeight(new List<int> { 0, 3, 0 }));
        }
        Assert.False(RandomUtil.GetRandomResult(0f));
        Assert.True(RandomUtil.GetRandomResult(1f));
    }

    [Fact]
    public void GetAniformInfoMapsCloneNamesToTheirIndex()
    {
        // Names ending in "(Clone)" map to set indexes, while plain "red" gets 0.
        Assert.Equal(3, AniformInfo.GetAniformInfo("red(Clone)").aniformIndex);
        Assert.Equal(9, AniformInfo.GetAniformInfo("rockster(Clone)").aniformIndex);
        Assert.Equal(0, AniformInfo.GetAniformInfo("red").aniformIndex);
    }
}
