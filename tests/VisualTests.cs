/*
 * Checks the scene's visual helpers, one per test, by setting their fields by hand and stepping
 * frames of 1/64 s. At that step RunSeconds(0.5f) is 32 frames and RunSeconds(1.5f) is 96. The
 * assertions use exact float equality, so the chosen speeds and durations are ones that land on
 * exact values.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VisualTests : SceneTest
{
    [Fact]
    public void ToggleSwitchesItsTwoLists()
    {
        var switcher = Add<ActivateGOOnToggle>();
        switcher.toggle = Add<Toggle>("toggle");
        var on = new GameObject("on");
        var off = new GameObject("off");
        switcher.goToActivate = new[] { on };
        switcher.goToDesactivate = new[] { off };
        Run();
        // Setting isOn switches both lists at once, with no frame between.
        switcher.toggle.isOn = true;
        Assert.True(on.activeSelf && !off.activeSelf);
        switcher.toggle.isOn = false;
        Assert.True(!on.activeSelf && off.activeSelf);
    }

    [Fact]
    public void FrameFollowsTheCameraDistanceAndFadesInOnAppearance()
    {
        var camera = AddMainCamera(new Vector3(0, 0, -2));
        var picker = Add<MeshRenderer>("frames").gameObject.AddComponent<AnimatedTextureAmongDistance>();
        var renderer = picker.rendererToSetImage = picker.GetComponent<Renderer>();
        renderer.material.color = new Color(1, 1, 1, 0);
        picker.alphaColorFade = picker.gameObject.AddComponent<AlphaColorFade>();
        picker.alphaColorFade.rendererToFade = renderer;
        picker.alphaColorFade.fadeSpeed = 0.3f;
        picker.minDistance = 1;
        picker.maxDistance = 3;
        picker.allImages = Enumerable.Range(0, 4).Select(i => new Texture2D(8, 8)).ToArray();
        // At distance 2, inside 1 to 3, the third of four images is chosen. Alpha starts at 0 and
        // reads 0.3 after one frame and 1 after three more, which fits a step of fadeSpeed per
        // frame: 0.3, 0.6, 0.9, then held at 1.
        Run();
        Assert.Same(picker.allImages[2], renderer.material.mainTexture);
        Assert.Equal(0.3f, renderer.material.color.a);
        Run(3);
        Assert.Equal(1f, renderer.material.color.a);
        // At distance 0.5 the test expects the last image.
        camera.transform.position = new Vector3(0, 0, -0.5f);
        Run();
        Assert.Same(picker.allImages[3], renderer.material.mainTexture);
        // A hidden renderer has its alpha reset to 0, ready to fade in again.
        renderer.enabled = false;
        Run();
        Assert.Equal(0f, renderer.material.color.a);
    }

    [Fact]
    public void PivotSwingsBetweenItsTwoPositions()
    {
        var pivot = Add<AnimatePivotRectTransform>();
        pivot.position1 = new Vector2(0, 0);
        pivot.position2 = new Vector2(1, 0);
        pivot.speed = 0.25f;
        // With speed 0.25 the pivot is still at position1 after three frames and at position2
        // after seven.
        Run(3);
        Assert.Equal(new Vector2(0, 0), pivot.GetComponent<RectTransform>().pivot);
        Run(4);
        Assert.Equal(new Vector2(1, 0), pivot.GetComponent<RectTransform>().pivot);
    }

    [Fact]
    public void ButterfliesFlyAwayHighestFirstEachWithASpin()
    {
        var engine = Add<ButterflyEngine>("engine");
        engine.ButterflysRoot = Add<Transform>("root");
        engine.EmitterDirection = Add<Transform>("emitter");
        var butterflies = Enumerable.Range(1, 4).Select(i =>
        {
            var butterfly = Add<Transform>("butterfly" + i, engine.ButterflysRoot);
            butterfly.position = new Vector3(i, i, 0);
            Add<Transform>("butterfly_wing_X_L" + i, butterfly);
            Add<Transform>("butterfly_wing_X_R" + i, butterfly);
            return butterfly;
        }).ToArray();
        engine.FlyPosFactor = 1;
        engine.FlyPosOffset = 1;
        engine.TransitionTime = 1;
        engine.FlyDelay = 2;
        engine.modulateTransition = AnimationCurve.Linear(0, 0, 1, 1);
        // The first frame renames each of the four butterflies to Butterfly_srt and strips the
        // index from its wing names. Only the highest, butterfly4 at height 4, already spins.
        Run();
        Assert.All(butterflies, b => Assert.Equal("Butterfly_srt", b.name));
        Assert.Equal(new[] { "butterfly_wing_X_L", "butterfly_wing_X_R" }, butterflies[0].Cast<Transform>().Select(t => t.name));
        Assert.NotNull(butterflies[3].GetComponent<RandomRotation>());
        Assert.Null(butterflies[2].GetComponent<RandomRotation>());
        Assert.Equal(new Vector3(1, 1, 0), butterflies[0].position);

        // After 1.5 s each butterfly is farther from the origin than 1.5 times its index and
        // carries exactly one RandomRotation.
        RunSeconds(1.5f);
        Assert.All(butterflies.Select((b, i) => Vector3.Distance(b.position, Vector3.zero) / (i + 1)), d => Assert.True(d > 1.5f));
        Assert.All(butterflies, b => Assert.Single(b.gameObject.GetComponents<RandomRotation>()));
        Assert.All(butterflies, b => Assert.NotEqual(Quaternion.identity, b.rotation));

        // Disabling and re-enabling the engine puts the first butterfly back at its start.
        engine.enabled = false;
        engine.enabled = true;
        Run();
        Assert.Equal(new Vector3(1, 1, 0), butterflies[0].position);

        // A curve that stays at 0 keeps every butterfly at its start through the whole transition.
        engine.modulateTransition = AnimationCurve.Linear(0, 0, 1, 0);
        RunSeconds(1.5f);
        Assert.Equal(new[] { 1, 2, 3, 4 }.Select(i => new Vector3(i, i, 0)), butterflies.Select(b => b.position));
    }

    [Fact]
    public void BannerScrollsAndSnapsBackAfterItsWidth()
    {
        var banner = Add<ContentDefilement>();
        banner.contentADefiler = Add<RectTransform>("content");
        banner.contentADefiler.sizeDelta = new Vector2(30, 10);
        // At 640 units a second and 1/64 s a frame the content moves 10 per frame. It reads -20
        // after two frames, and the third frame reaches the width of 30 and snaps it back to zero.
        banner.speed = 640;
        Run(2);
        Assert.Equal(-20f, banner.contentADefiler.localPosition.x);
        Run();
        Assert.Equal(Vector3.zero, banner.contentADefiler.localPosition);
    }

    [Fact]
    public void DebugTextKeepsOneInstanceAndWritesToItsTextMesh()
    {
        // The second DebugText is expected to lose only its component and keep its object; Log
        // writes to the first one's TextMesh.
        var first = Add<TextMesh>("debug").gameObject.AddComponent<DebugText>();
        var second = Add<DebugText>("other");
        Run();
        DebugText.instance.Log("hello");
        Assert.Equal("hello", first.GetComponent<TextMesh>().text);
        Assert.False(second);
        Assert.True(second.gameObject);
    }

    [Fact]
    public void WhatEntersTheTriggerIsDestroyed()
    {
        var trap = Add<DestructOnCollide>();
        var falling = Add<BoxCollider>("falling");
        Run();
        // The trap destroys what enters it, and one frame later the falling object is gone.
        trap.gameObject.SendMessage("OnTriggerEnter", falling);
        Run();
        Assert.False(falling.gameObject);
    }

    [Fact]
    public void SlideshowCrossfadesEachImageInTurnAndWraps()
    {
        // Images of 100x50, 50x100 and 80x80 are expected to scale the screen to (1, 0.5) and
        // (0.5, 1), with the longer side at 1.
        var images = new[] { new Texture2D(100, 50), new Texture2D(50, 100), new Texture2D(80, 80) };
        var fade = Add<MeshRenderer>("screen").gameObject.AddComponent<ScrFadeBetween2Textures>();
        fade.rendererToFade = fade.GetComponent<Renderer>();
        fade.fadeSpeed = 2;
        var show = Add<DiaporamaFade>();
        show.scrFade = fade;
        show.arrayOfImageTimers = images.Select(i => new ImageTimer { image = i, duration = 1 }).ToArray();
        Run();
        Assert.Same(images[0], fade.rendererToFade.material.mainTexture);
        Assert.Equal(new Vector3(1, 0.5f, 1), fade.transform.localScale);
        // Each image lasts 1 s and fadeSpeed is 2, so 0.25 s into the crossfade the fade value is
        // 0.5 and the scale lies halfway, at (0.75, 0.75).
        RunSeconds(1.25f);
        Assert.Equal(0.5f, fade.GetCurrentFadeValue());
        Assert.Equal(new Vector3(0.75f, 0.75f, 1), fade.transform.localScale);
        // By 1.75 s the crossfade has settled on the second image; each further second shows the
        // next, and after the third it wraps to the first.
        RunSeconds(0.5f);
        Assert.Same(images[1], fade.rendererToFade.material.mainTexture);
        Assert.Equal(new Vector3(0.5f, 1, 1), fade.transform.localScale);
        RunSeconds(1f);
        Assert.Same(images[2], fade.rendererToFade.material.mainTexture);
        RunSeconds(1f);
        Assert.Same(images[0], fade.rendererToFade.material.mainTexture);
    }

    [Fact]
    public void RendererFadesOutAfterItsDelay()
    {
        var fader = Add<MeshRenderer>().gameObject.AddComponent<FadeRenderer>();
        fader.secondsBeforeFading = 1;
        fader.speedOfFading = 0.25f;
        var material = fader.GetComponent<Renderer>().material;
        material.color = new Color(1, 0, 0, 0.5f);
        // The first frame makes the colour opaque. One second later the fade has begun at 0.75,
        // and five frames after that alpha reaches 0.
        Run();
        Assert.Equal(1f, material.color.a);
        RunSeconds(1f);
        Assert.Equal(0.75f, material.color.a);
        Run(5);
        Assert.Equal(0f, material.color.a);
    }

    [Fact]
    public void RendererBlinksThenStaysEnabled()
    {
        var renderer = Add<MeshRenderer>();
        renderer.gameObject.AddComponent<RendererClignotement>();
        // The renderer is off half a second after start, back on at one second, and still on 3.5 s
        // later.
        Run();
        RunSeconds(0.5f);
        Assert.False(renderer.enabled);
        RunSeconds(0.5f);
        Assert.True(renderer.enabled);
        RunSeconds(3.5f);
        Assert.True(renderer.enabled);
    }

    [Fact]
    public void CanvasGetsTheMainCamera()
    {
        // The canvas is expected to take the camera tagged MainCamera as its worldCamera.
        var camera = AddMainCamera(Vector3.zero);
        var canvas = Add<Canvas>();
        canvas.gameObject.AddComponent<SetCameraOnCanvas>();
        Run();
        Assert.Same(camera, canvas.worldCamera);
    }

    [Fact]
    public void DateAndTimeShowInFrenchFormat()
    {
        var date = Add<TextDateAndHour>();
        Run();
        string text = date.GetComponent<Text>().text;
        // The date is dd/MM/yyyy and the time HH:mm, joined by a dash with three spaces on each
        // side, with 22 spaces before and 24 after.
        Assert.Matches(@"^ {22}\d\d/\d\d/\d{4}   -   \d\d:\d\d {24}$", text);
        Assert.Contains(DateTime.Now.ToString("dd/MM/yyyy"), text);
    }
}
