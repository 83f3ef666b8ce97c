/*
 * Checks two post-processing helpers on their own. One is a wheel controller that spins a
 * rigidbody from the arrow keys and writes a motion amount to a material. The other is a factory
 * that builds and caches materials by shader name. Each test starts with World.Fresh() and builds
 * its own objects.
 */
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class PostProcessingTests
{
    [Fact]
    public void WheelSpinsWithTheArrowsAndPassesACappedMotionAmount()
    {
        World.Fresh();
        var wheel = new GameObject("Wheel");
        wheel.AddComponent<Rigidbody>();
        var controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 50;
        controller.motionVectorRenderer = wheel.AddComponent<Renderer>();
        var material = controller.motionVectorRenderer.material = new Material(null);
        int motion = Shader.PropertyToID("_MotionAmount");
        Input.SetKey(KeyCode.UpArrow, true);
        World.Run(2);
        // Two steps holding Up give 0.1. By twelve steps the amount stops at 0.25, and holding
        // Down drives it to -0.25, so it is capped both ways.
        Assert.Equal(0.1f, material.GetFloat(motion), 3);
        World.Run(10);
        Assert.Equal(0.25f, material.GetFloat(motion), 3);
        Input.SetKey(KeyCode.UpArrow, false);
        Input.SetKey(KeyCode.DownArrow, true);
        World.Run(20);
        Assert.Equal(-0.25f, material.GetFloat(motion), 3);
        Assert.True(wheel.GetComponent<Rigidbody>().angularVelocity.x > 25);
    }

    [Fact]
    public void MaterialFactoryCachesOneMaterialPerShaderUntilDisposed()
    {
        World.Fresh();
        Shader.Add("Hidden/FX/Bloom");
        var factory = new MaterialFactory();
        var bloom = factory.Get("Hidden/FX/Bloom");
        Assert.Same(bloom, factory.Get("Hidden/FX/Bloom"));
        // The material name is "PostFX - " plus the text after the last slash of the shader name,
        // as Bloom and Grain show.
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
        Assert.Throws<ArgumentException>(() => factory.Get("Grain"));
        Shader.Add("Grain");
        Assert.Equal("PostFX - Grain", factory.Get("Grain").name);
        factory.Dispose();
        // Dispose destroys the cached materials, but the old one only reads as null after a step.
        // Get then builds a fresh one.
        World.Run(1);
        Assert.True(bloom == null);
        var again = factory.Get("Hidden/FX/Bloom");
        Assert.NotSame(bloom, again);
        Assert.True(again != null);
    }
}
