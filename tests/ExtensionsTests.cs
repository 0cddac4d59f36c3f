/*
 * Checks the shared extension helpers. GetComponentInAllChildren, called on a GameObject or a
 * Transform, must find a component two levels down past a first child that has nothing under it.
 * GetRandomElements, asked for every element, must return each once and leave its source list
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Extensions;
using UnityEngine;
using Xunit;

/// <summary>
/// The shared helpers: the component search through a whole hierarchy and random picks from a list.
/// </summary>
public class ExtensionsTests
{
    [Fact]
    public void TheComponentSearchGoesOnPastTheFirstChildsBranch()
    {
        var root = new GameObject("Root");
        // This childless first child catches a search that gives up after the first branch, since
        // such a search would return null.
        new GameObject("Empty Child").transform.SetParent(root.transform);
        var child = new GameObject("Child");
        child.transform.SetParent(root.transform);
        new GameObject("Empty Grandchild").transform.SetParent(child.transform);
        var grandchild = new GameObject("Grandchild");
        grandchild.transform.SetParent(child.transform);
        var wanted = grandchild.AddComponent<SpriteRenderer>();

        Assert.Same(wanted, root.GetComponentInAllChildren<SpriteRenderer>());
        Assert.Same(wanted, root.transform.GetComponentInAllChildren<SpriteRenderer>());
    }

    [Fact]
    public void PickingEveryElementLeavesTheListWhole()
    {
        var list = new List<int> { 1, 2, 3 };

        var picked = list.GetRandomElements(3);

        Assert.Equal(new[] { 1, 2, 3 }, list);
        Assert.Equal(new[] { 1, 2, 3 }, picked.OrderBy(i => i));
    }
}
