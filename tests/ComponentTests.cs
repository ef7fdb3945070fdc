/*
 * Tests single scene components on the stub engine. Each test builds GameObjects, adds a component
 * and sets its public fields as a scene would. It then drives the component by direct calls, or by
 * stepping frames with Engine.Frame and Run, and checks what it changed on renderers, materials,
 * particle systems or the transform. The EngineTests constructor resets the engine before each
 * test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ComponentTests : EngineTests {
    /// <summary>
    /// Every renderer gets its own new Material, so a texture or offset set on one renderer is read
    /// back from that renderer alone.
    /// </summary>
    static Renderer MakeRenderer() {
        MeshRenderer renderer = new GameObject("Renderer").AddComponent<MeshRenderer>();
        renderer.material = new Material();
        return renderer;
    }

    [Fact]
    public void SurvivalObjectPutsTheModesTextureOnEachRenderer() {
        SurvivalObject survival = new GameObject("Survival").AddComponent<SurvivalObject>();
        survival.normalTexture = new Texture2D(1, 1);
        survival.survivalTexture = new Texture2D(1, 1);
        survival.renderers = new List<Renderer>() { MakeRenderer(), MakeRenderer() };
        // SetTexture is called in both modes, one after the other, so the test shows every
        // renderer switching both ways and not only from its first state.
        survival.SetTexture(GameController.GameMode.Survival);
        Assert.All(survival.renderers, r => Assert.Same(survival.survivalTexture, r.material.mainTexture));
        survival.SetTexture(GameController.GameMode.Normal);
        Assert.All(survival.renderers, r => Assert.Same(survival.normalTexture, r.material.mainTexture));
    }

    static SpecialEffect MakeEffect(SpecialEffect.EffectType type) {
        SpecialEffect effect = new GameObject("Effect").AddComponent<SpecialEffect>();
        effect.type = type;
        // The particle system sits on the effect's own GameObject, while the non-particle renderer
        // is a separate object.
        effect.particles = new List<ParticleSystem>() { effect.gameObject.AddComponent<ParticleSystem>() };
        effect.nonParticles = new List<Renderer>() { MakeRenderer() };
        return effect;
    }

    [Fact]
    public void SpecialEffectPlaysOnceOrSwitchesEmission() {
        SpecialEffect once = MakeEffect(SpecialEffect.EffectType.Once);
        SpecialEffect continuous = MakeEffect(SpecialEffect.EffectType.Continuous);
        once.Enable();
        continuous.Enable();
        Assert.True(once.particles[0].isPlaying && once.nonParticles[0].enabled);
        Assert.True(continuous.particles[0].isPlaying && continuous.particles[0].enableEmission);

        once.Disable();
        continuous.Disable();
        Assert.False(once.particles[0].isPlaying || once.nonParticles[0].enabled);
        // A Continuous effect is not stopped by Disable: it keeps playing with emission off, and
        // its renderers are hidden like those of a Once effect.
        Assert.True(continuous.particles[0].isPlaying);
        Assert.False(continuous.particles[0].enableEmission || continuous.nonParticles[0].enabled);
    }

    [Fact]
    public void ConstantMotionMovesAlongItsOwnAxesWhenLocal() {
        ConstantMotion local = new GameObject("Local").AddComponent<ConstantMotion>();
        ConstantMotion world = new GameObject("World").AddComponent<ConstantMotion>();
        foreach (ConstantMotion motion in new[] { local, world }) {
            motion.transform.rotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
            motion.rotation = new Vector3(0f, 10f, 0f);
            motion.position = new Vector3(0f, 0f, 2f);
        }
        local.local = true;
        // Four frames of 0.25 s: yaw goes 90 + 4 × 0.25 × 10 = 100, and the world-space object
        // moves 4 × 0.25 × (0, 0, 2) = (0, 0, 2) from the origin.
        Run(1f, 0.25f);

        Assert.Equal(100f, local.transform.rotation.eulerAngles.y, 3);
        Assert.Equal(100f, world.transform.rotation.eulerAngles.y, 3);
        // With the object's yaw between 90 and 100 degrees, its own forward axis points mostly to
        // +x and slightly to -z. So the local object ends near x = 2 with a negative z.
        Assert.True(local.transform.position.x > 1.9f && local.transform.position.z < 0f);
        Assert.True(Vector3.Distance(new Vector3(0f, 0f, 2f), world.transform.position) < 1e-4f);
    }

    //a sheet of 2 x 2 cells, one cell each frame of 0.25 s
    static AnimatedSprite MakeSprite(bool playOnAwake) {
        GameObject go = new GameObject("Sprite");
        go.AddComponent<MeshRenderer>().material = new Material();
        AnimatedSprite sprite = go.AddComponent<AnimatedSprite>();
        // At fps 4, each 0.25 s frame advances one cell. Cell 1 is what a sprite that is not
        // playing shows, as the second test checks after its first frame.
        sprite.data = new AnimationData() { colCount = 2, rowCount = 2, fps = 4, defaultCell = 1, loop = true, playOnAwake = playOnAwake };
        sprite.textureOffset = new Vector2(0.1f, 0f);
        return sprite;
    }

    /// <summary>
    /// Expected mainTextureOffset for each cell. x is column / 2 plus the 0.1 textureOffset, and y
    /// puts row 0 at 0.5 and row 1 at 0. For example, cell 3 (column 1, row 1) gives (0.6, 0).
    /// </summary>
    static readonly float[,] CellOffsets = { { 0.1f, 0.5f }, { 0.6f, 0.5f }, { 0.1f, 0f }, { 0.6f, 0f } };

    static void AssertCell(int cell, Material material) {
        Assert.Equal(CellOffsets[cell, 0], material.mainTextureOffset.x, 4);
        Assert.Equal(CellOffsets[cell, 1], material.mainTextureOffset.y, 4);
        // A scale of 0.5 is 1 / colCount.
        Assert.Equal(0.5f, material.mainTextureScale.x);
    }

    [Fact]
    public void AnimatedSpriteLoopsAcrossTheSheetWithTime() {
        AnimatedSprite sprite = MakeSprite(true);
        Material material = sprite.GetComponent<Renderer>().material;
        // After cell 3 the sheet wraps to cell 0, because loop is true.
        foreach (int cell in new[] { 0, 1, 2, 3, 0, 1 }) {
            Engine.Frame(0.25f);
            AssertCell(cell, material);
        }
        Assert.True(sprite.IsPlaying);

        Texture2D texture = new Texture2D(1, 1);
        sprite.SetAnimationTexture(texture);
        Assert.Same(texture, material.mainTexture);
    }

    [Fact]
    public void AnimatedSpriteStopsAfterItsLastCell() {
        AnimatedSprite sprite = MakeSprite(false);
        Renderer renderer = sprite.GetComponent<Renderer>();
        Engine.Frame(0.25f);
        AssertCell(1, renderer.material);

        // With these arguments, the sprite shows cells 1, 2 and 3 over three frames. On the frame
        // after the last cell it stops and disables its renderer.
        sprite.Play(false, false, true);
        foreach (int cell in new[] { 1, 2, 3 }) {
            Engine.Frame(0.25f);
            AssertCell(cell, renderer.material);
        }
        Engine.Frame(0.25f);
        Assert.False(sprite.IsPlaying || renderer.enabled);

        // With these arguments, playback starts on cell 3 at once and counts down to 0. It holds 0
        // for one more frame, then stops with its renderer enabled again.
        sprite.Play(false, true, false);
        AssertCell(3, renderer.material);
        foreach (int cell in new[] { 2, 1, 0, 0 }) {
            Engine.Frame(0.25f);
            AssertCell(cell, renderer.material);
        }
        Assert.False(sprite.IsPlaying);
        Assert.True(renderer.enabled);
    }

    [Fact]
    public void AnimatedSpriteShowsTheDefaultCellOnTheSharedMaterialInTheEditor() {
        // When not playing in the editor, the default cell is written to the sharedMaterial;
        // Assert.Same checks that no other material object replaced it.
        Application.isPlaying = false;
        Application.isEditor = true;
        AnimatedSprite sprite = MakeSprite(false);
        Material shared = sprite.GetComponent<Renderer>().sharedMaterial;
        Engine.Frame(0.25f);
        Assert.Same(shared, sprite.GetComponent<Renderer>().sharedMaterial);
        AssertCell(1, shared);
    }
}
