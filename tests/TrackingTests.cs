/*
 * Covers Vuforia start-up on each platform, the LivePack scan flow, the trackable event handlers,
 * virtual buttons, and the components that strip objects at start. Status is pushed with
 * ReportStatus. It does nothing while the target or VuforiaBehaviour is disabled or the
 * ObjectTracker is stopped, and the LivePack test relies on that to show that a disabled target is
 * ignored.
 */
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;
using Status = Vuforia.TrackableBehaviour.Status;

public class TrackingTests : SceneTest
{
    [Fact]
    public void VuforiaStartsAtLoadWithThePlatformsPlayer()
    {
        // Loading the game's assembly runs its load-time start-up. On the default platform the
        // test expects standard initialization parameters, a NullUnityPlayer and a completed
        // initialization.
        EngineHost.Load(typeof(LivePackMainUI).Assembly);
        Run();
        Assert.True(VuforiaUnity.HasStandardInitializationParameters);
        Assert.IsType<NullUnityPlayer>(VuforiaRuntime.Instance.Player);
        Assert.True(VuforiaRuntime.Instance.HasInitialized);
    }

    [Fact]
    public void AndroidGetsItsPlayerAndDelayedInitializationWaits()
    {
        // On Android with delayed initialization, the Android player is chosen but initialization
        // waits.
        Application.platform = RuntimePlatform.Android;
        VuforiaAbstractConfiguration.Instance.Vuforia.DelayedInitialization = true;
        EngineHost.Load(typeof(LivePackMainUI).Assembly);
        Run();
        Assert.IsType<AndroidUnityPlayer>(VuforiaRuntime.Instance.Player);
        Assert.False(VuforiaRuntime.Instance.HasInitialized);
    }

    [Fact]
    public void LivePackLocksOntoTheFirstMarkerUntilNextFace()
    {
        // Seen is read as one string holding the visible panel, the viewfinder text, and the model
        // with its colour.
        var scene = new LivePackScene();
        var tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
        Run();
        Assert.True(scene.panelAbout.activeSelf && scene.panelInfos.activeSelf);
        // Until the about panel is closed, VuforiaBehaviour and both targets are disabled.
        Assert.False(VuforiaBehaviour.Instance.enabled || scene.targetA.enabled || scene.targetB.enabled);
        scene.ui.ShowTutorielPanel();
        Assert.True(scene.panelTutorial.activeSelf && !scene.panelInfos.activeSelf);

        scene.ui.ClicCloseAboutOrTutoriel();
        Assert.Equal("panel Scan, viewfinder \"Scan a face of the pack\", model B Red", scene.Seen());
        Assert.True(VuforiaBehaviour.Instance.enabled && tracker.IsActive);
        // Tracking A locks onto it: the target panel shows and B is disabled.
        scene.targetA.ReportStatus(Status.TRACKED);
        Assert.True(scene.panelTarget.activeSelf && !scene.targetB.enabled);
        // Losing A returns to the scan panel with the face-lost message. B stays disabled, so its
        // TRACKED report is dropped and the target panel stays hidden.
        scene.targetA.ReportStatus(Status.NOT_FOUND);
        Assert.Equal("panel Scan, viewfinder \"Face lost, scan it again\", model B Red", scene.Seen());
        scene.targetB.ReportStatus(Status.TRACKED);
        Assert.False(scene.panelTarget.activeSelf);

        // NextFace moves the lock from A to B with the tracker still running. With B tracked, the
        // right button turns the model Blue.
        scene.ui.NextFace();
        Assert.True(!scene.targetA.enabled && scene.targetB.enabled && tracker.IsActive);
        scene.targetB.ReportStatus(Status.TRACKED);
        scene.right.Press();
        Assert.Equal("panel Target, viewfinder \"Scan a face of the pack\", model B Blue", scene.Seen());

        // Opening the marker page is expected to clear the static reload flag. The last line sets
        // it back, since a static field keeps its value for the tests that run after this one.
        scene.ui.ClicFindTrackers();
        Assert.Equal("http://www.agency.example/test/LivePack/marqueurs_livepack.html", Application.openedURLs.Single());
        Assert.False(ReloadOnPause.mustReloadOnPause);
        ReloadOnPause.mustReloadOnPause = true;
    }

    [Fact]
    public void TrackedTargetShowsItsContentAndSpawnsThePrefabOnce()
    {
        var handler = Add<ImageTargetBehaviour>("target").gameObject.AddComponent<CustomTrackableEventHandler>();
        var target = handler.GetComponent<ImageTargetBehaviour>();
        var model = Add<MeshRenderer>("model", handler);
        var canvas = model.gameObject.AddComponent<Canvas>();
        var shown = new GameObject("shown");
        var hidden = new GameObject("hidden");
        handler.goToActivateOnFound = new[] { shown };
        handler.goToDesactivateOnFound = new[] { hidden };
        handler.prefabToInstantiateOnFound = new GameObject("prefab");
        // Nullable, so the assertions can tell a false callback apart from no callback at all.
        bool? tracked = null;
        handler.onTrackingStateChangedCallback += (caller, success) => tracked = success;
        Run();
        Assert.False(model.enabled || canvas.enabled || shown.activeSelf);

        // DETECTED and then TRACKED both count as found, yet the prefab is instantiated under the
        // target only once.
        target.ReportStatus(Status.DETECTED);
        target.ReportStatus(Status.TRACKED);
        Assert.True(model.enabled && canvas.enabled && shown.activeSelf && !hidden.activeSelf && tracked == true);
        var instance = handler.transform.Find("prefab(Clone)");
        Assert.Single(handler.GetComponentsInChildren<Transform>(), t => t.name == "prefab(Clone)");

        // The extra frame lets the instance's destruction happen before it is checked.
        target.ReportStatus(Status.NOT_FOUND);
        Run();
        Assert.True(!model.enabled && !shown.activeSelf && hidden.activeSelf && tracked == false);
        Assert.False(instance);
    }

    [Fact]
    public void DisabledHandlerOnlyRecordsTheStateAndAppliesItWhenEnabled()
    {
        var handler = Add<ImageTargetBehaviour>("target").gameObject.AddComponent<CustomTrackableEventHandler>();
        var model = Add<MeshRenderer>("model", handler);
        Run();
        // While the handler is disabled the TRACKED report is only recorded; enabling the handler
        // applies it at once, with no frame run.
        handler.enabled = false;
        handler.GetComponent<ImageTargetBehaviour>().ReportStatus(Status.TRACKED);
        Assert.False(model.enabled);
        handler.enabled = true;
        Assert.True(model.enabled && handler.isVisible);
    }

    [Fact]
    public void ScanPanelShowsOnlyWhileNoTargetIsTracked()
    {
        var targetA = Add<ImageTargetBehaviour>("A");
        targetA.gameObject.AddComponent<CustomTrackableEventHandler>();
        var targetB = Add<ImageTargetBehaviour>("B");
        // B carries a different handler type, and the scan panel still counts it, so the panel
        // shows only after both targets are lost.
        targetB.gameObject.AddComponent<ChangeColorVirtualButtons>();
        var manager = Add<PanelScanMultiTargetManager>();
        manager.goPanelScan = new GameObject("scan");
        manager.goImageTargetArray = new[] { targetA.gameObject, targetB.gameObject };
        Run();
        targetA.ReportStatus(Status.TRACKED);
        targetB.ReportStatus(Status.TRACKED);
        targetA.ReportStatus(Status.NOT_FOUND);
        Assert.False(manager.goPanelScan.activeSelf);
        targetB.ReportStatus(Status.NOT_FOUND);
        Assert.True(manager.goPanelScan.activeSelf);
    }

    [Fact]
    public void VirtualButtonsCycleTheMaterialsBothWays()
    {
        var buttons = Add<ImageTargetBehaviour>("target").gameObject.AddComponent<ChangeColorVirtualButtons>();
        var left = Add<VirtualButtonBehaviour>("Left", buttons);
        var right = Add<VirtualButtonBehaviour>("Right", buttons);
        var model = Add<MeshRenderer>("model", buttons);
        var icon = new GameObject("hand");
        buttons.goObjectToChangeColor = model.gameObject;
        buttons.goIconeHandTouch = icon;
        buttons.materials = new[] { new Material(), new Material(), new Material() };
        Run();
        // This handler treats EXTENDED_TRACKED as found, so the model and hand icon show.
        buttons.GetComponent<ImageTargetBehaviour>().ReportStatus(Status.EXTENDED_TRACKED);
        Assert.True(model.enabled && icon.activeSelf);
        // Right steps from material 0 to 1; two left presses go to 0 and then wrap to 2.
        right.Press();
        Assert.Same(buttons.materials[1], model.material);
        left.Press();
        left.Press();
        Assert.Same(buttons.materials[2], model.material);
        buttons.GetComponent<ImageTargetBehaviour>().ReportStatus(Status.NOT_FOUND);
        Assert.False(model.enabled || icon.activeSelf);
    }

    [Fact]
    public void MaskOutAndTurnOffActOnlyWhileVuforiaIsEnabled()
    {
        var mask = new Material();
        var masked = Add<MeshRenderer>();
        masked.sharedMaterials = new[] { new Material(), new Material() };
        masked.gameObject.AddComponent<MaskOutBehaviour>().maskMaterial = mask;
        var turnOff = Add<MeshRenderer>();
        turnOff.gameObject.AddComponent<MeshFilter>();
        turnOff.gameObject.AddComponent<TurnOffBehaviour>();
        var word = Add<MeshRenderer>();
        var text = Add<TextMesh>("Text", word);
        word.gameObject.AddComponent<TurnOffWordBehaviour>();
        Run();
        // After one frame the mask material fills every material slot and TurnOffBehaviour has
        // removed the renderer and filter. TurnOffWordBehaviour has destroyed its whole object,
        // child Text included.
        Assert.All(masked.materials, m => Assert.Same(mask, m));
        Assert.False(turnOff.GetComponent<MeshRenderer>() || turnOff.GetComponent<MeshFilter>());
        Assert.False(word || text.gameObject);

        // With Vuforia disabled, TurnOffBehaviour leaves the renderer in place.
        VuforiaRuntimeUtilities.VuforiaEnabled = false;
        var kept = Add<MeshRenderer>();
        kept.gameObject.AddComponent<TurnOffBehaviour>();
        Run();
        Assert.True(kept);
    }

    [Fact]
    public void WireframeShowsOnlyWhileDetectedOrTracked()
    {
        var handler = Add<ImageTargetBehaviour>("target").gameObject.AddComponent<WireframeTrackableEventHandler>();
        var model = Add<MeshRenderer>("model", handler);
        var collider = model.gameObject.AddComponent<BoxCollider>();
        var wireframe = model.gameObject.AddComponent<WireframeBehaviour>();
        Run();
        handler.GetComponent<ImageTargetBehaviour>().ReportStatus(Status.TRACKED);
        Assert.True(model.enabled && collider.enabled && wireframe.enabled);
        // Unlike ChangeColorVirtualButtons, this handler treats EXTENDED_TRACKED as lost and hides
        // the renderer, collider and wireframe.
        handler.GetComponent<ImageTargetBehaviour>().ReportStatus(Status.EXTENDED_TRACKED);
        Assert.False(model.enabled || collider.enabled || wireframe.enabled);
    }

    [Fact]
    public void EveryVuforiaComponentAttaches()
    {
        var go = new GameObject("vuforia");
        // Each of these components must attach and survive a frame, and a Camera is also expected
        // on the object afterwards.
        var types = new[] { typeof(MultiTargetBehaviour), typeof(ObjectTargetBehaviour), typeof(PropBehaviour), typeof(ReconstructionBehaviour),
            typeof(ReconstructionFromTargetBehaviour), typeof(SurfaceBehaviour), typeof(TextRecoBehaviour), typeof(UserDefinedTargetBuildingBehaviour),
            typeof(VirtualButtonBehaviour), typeof(VuMarkBehaviour), typeof(WordBehaviour), typeof(VideoBackgroundBehaviour) };
        foreach (var type in types)
            go.AddComponent(type);
        Run();
        Assert.All(types, type => Assert.NotNull(go.GetComponent(type)));
        Assert.NotNull(go.GetComponent<Camera>());
    }
}
