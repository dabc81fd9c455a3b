using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// The host's part for the LivePack scene: the objects that the scene holds, wired as the editor
/// wires them. An AR camera, the UI panels with the viewfinder text, marker A (shows a model) and
/// marker B (changes its model's material with its "Left" and "Right" virtual buttons).
/// </summary>
public class LivePackScene
{
    public readonly GameObject panelScan, panelAbout, panelInfos, panelTutorial, panelTarget;
    public readonly Text viewfinder;
    public readonly ImageTargetBehaviour targetA, targetB;
    public readonly Renderer modelA, modelB;
    public readonly VirtualButtonBehaviour left, right;
    public readonly LivePackMainUI ui;

    public LivePackScene()
    {
        var camera = new GameObject("ARCamera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<VuforiaBehaviour>();

        panelScan = new GameObject("PanelScan");
        panelAbout = new GameObject("PanelAbout");
        panelInfos = Child("Infos", panelAbout);
        panelTutorial = Child("Tutoriel", panelAbout);
        panelTarget = new GameObject("PanelTargetActivated");
        viewfinder = Child("Viewfinder", panelScan).AddComponent<Text>();

        targetA = new GameObject("MarkerA").AddComponent<ImageTargetBehaviour>();
        targetA.gameObject.AddComponent<CustomTrackableEventHandler>();
        modelA = Child("ModelA", targetA.gameObject).AddComponent<MeshRenderer>();

        targetB = new GameObject("MarkerB").AddComponent<ImageTargetBehaviour>();
        var colorButtons = targetB.gameObject.AddComponent<ChangeColorVirtualButtons>();
        left = Child("Left", targetB.gameObject).AddComponent<VirtualButtonBehaviour>();
        right = Child("Right", targetB.gameObject).AddComponent<VirtualButtonBehaviour>();
        modelB = Child("ModelB", targetB.gameObject).AddComponent<MeshRenderer>();
        colorButtons.goObjectToChangeColor = modelB.gameObject;
        colorButtons.materials = new[] { new Material { name = "Red" }, new Material { name = "Blue" } };
        modelB.material = colorButtons.materials[0];

        ui = new GameObject("MainUI").AddComponent<LivePackMainUI>();
        ui.goPanelScan = panelScan;
        ui.goPanelAbout = panelAbout;
        ui.goPanelAbout_Infos = panelInfos;
        ui.goPanelAbout_Tutoriel = panelTutorial;
        ui.goPanelTargetActivated = panelTarget;
        ui.arrayOfImageTargets = new[] { targetA, targetB };
        ui.textFirstScan = "Scan a face of the pack";
        ui.textLostScan = "Face lost, scan it again";
        ui.textViseur = viewfinder;
    }

    /// <summary>What a user sees: the panel shown, the viewfinder's text and marker B's material.</summary>
    public string Seen()
    {
        string panel = panelAbout.activeSelf ? (panelInfos.activeSelf ? "About (infos)" : "About (tutorial)")
            : panelTarget.activeSelf ? "Target" : panelScan.activeSelf ? "Scan" : "none";
        return "panel " + panel + ", viewfinder \"" + viewfinder.text + "\", model B " + (modelB.enabled ? modelB.material.name : "hidden");
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }
}
