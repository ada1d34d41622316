/*
 * Checks the off-screen indicator component in a scene with a camera at the origin and a 1920x1080
 * screen. Each test adds Target objects and runs one frame by calling the non-public LateUpdate
 * through reflection. It then looks only at the markers parented to the component. The UnityEngine
 * classes here project with a fixed formula, so expected screen positions can be written as exact
 * numbers. One test moves a single target across frames to show that markers are reused, swapped
 * and removed.
 */
using System.Linq;
using System.Reflection;
using OffScreenIndicator;
using UnityEngine;
using Xunit;

public class IndicatorTests
{
    readonly OffScreenMultiIndicators indicators;

    // A new scene for each test: a camera at the origin and the component with its prefabs.
    public IndicatorTests()
    {
        // The scene list is static and outlives each test instance, so every component left by an
        // earlier test is removed before the new scene is built.
        foreach (Object obj in Object.FindObjectsOfType(typeof(Component)))
        {
            Object.Destroy(obj);
        }
        new GameObject().AddComponent<Camera>();
        indicators = new GameObject().AddComponent<OffScreenMultiIndicators>();
        indicators.boxPrefab = new GameObject().AddComponent<BoxIndicator>();
        indicators.arrowPrefab = new GameObject().AddComponent<ArrowIndicator>();
    }

    Target AddTarget(float x, float y, float z)
    {
        Target target = new GameObject().AddComponent<Target>();
        target.transform.position = new Vector3(x, y, z);
        return target;
    }

    // Calls LateUpdate as the engine does.
    void Frame()
    {
        typeof(OffScreenMultiIndicators).GetMethod("LateUpdate", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(indicators, null);
    }

    // Markers the component made, not the prefabs.
    T[] Markers<T>() where T : Component
    {
        // The cast works because FindObjectsOfType here builds an array of the requested element
        // type, not a plain Object array.
        return ((T[])Object.FindObjectsOfType(typeof(T))).Where(m => m.transform.parent == indicators.transform).ToArray();
    }

    // The one arrow that a frame with a single target at (x, y, z) shows.
    Transform ArrowFor(float x, float y, float z)
    {
        Target target = AddTarget(x, y, z);
        Frame();
        // Removed at once, so the next ArrowFor call's frame sees only its own target.
        Object.Destroy(target);
        Assert.Empty(Markers<BoxIndicator>());
        return Assert.Single(Markers<ArrowIndicator>()).transform;
    }

    [Fact]
    public void TargetOnScreenGetsBoxAtItsScreenPoint()
    {
        AddTarget(2, 1, 10);
        Frame();
        Vector3 box = Assert.Single(Markers<BoxIndicator>()).transform.position;
        // f = 540 / tan 30° ≈ 935.31, so x = 960 + f·2/10 ≈ 1147.06 and y = 540 + f·1/10 ≈ 633.53.
        Assert.Equal(1147.06f, box.x, 2);
        Assert.Equal(633.53f, box.y, 2);
        Assert.Empty(Markers<ArrowIndicator>());
    }

    [Fact]
    public void TargetOffScreenGetsArrowOnBoundaryFacingIt()
    {
        Transform right = ArrowFor(40, 0, 10);
        Assert.Equal(1824f, right.position.x, 2);
        Assert.Equal(540f, right.position.y, 2);
        Assert.Equal(-90f, right.rotation.eulerAngles.z, 2);

        Transform above = ArrowFor(0, 40, 10);
        Assert.Equal(960f, above.position.x, 2);
        Assert.Equal(1026f, above.position.y, 2);
        Assert.Equal(0f, above.rotation.eulerAngles.z, 2);

        // Would project inside the screen if the camera looked backwards.
        Vector3 behind = ArrowFor(1, 2, -10).position;
        // 864 and 486 are the boundary's offsets from the centre (960, 540), taken from 1824 and
        // 1026 above, so the arrow must sit on one of its sides.
        Assert.True(System.Math.Abs(behind.x - 960) == 864 || System.Math.Abs(behind.y - 540) == 486);
    }

    [Fact]
    public void MarkersAreReusedAndUnusedOnesDestroyed()
    {
        Target target = AddTarget(2, 1, 10);
        Frame();
        BoxIndicator box = Assert.Single(Markers<BoxIndicator>());
        target.transform.position = new Vector3(0, 0, 10);
        Frame();
        // Same instance, so the box from the first frame was moved instead of replaced; (0, 0, 10)
        // projects to the centre, x = 960.
        Assert.Same(box, Assert.Single(Markers<BoxIndicator>()));
        Assert.Equal(960f, box.transform.position.x, 2);

        target.transform.position = new Vector3(40, 0, 10);
        Frame();
        Assert.Empty(Markers<BoxIndicator>());
        Assert.Single(Markers<ArrowIndicator>());

        // Destroying the GameObject also removes its Target component, leaving the frame with no
        // targets.
        Object.Destroy(target.gameObject);
        Frame();
        Assert.Empty(Markers<ArrowIndicator>());
    }
}
