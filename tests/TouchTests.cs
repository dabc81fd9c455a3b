/*
 * Checks photos that open full screen on touch. BuildPhotos makes a main camera ten units back, a
 * Canvas, and a tracked target whose children are box-collider photos at the given x positions,
 * each with its own full-screen object. Touch presses the mouse at a screen x and runs one frame.
 * The pause tests send OnApplicationPause directly and read SceneManager.loadedScenes for reloads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;
using Xunit;

public class TouchTests : SceneTest
{
    Canvas _canvas;
    CustomTrackableEventHandler _handler;

    /// <summary>A camera, the "Canvas" and a tracked target holding a touchable photo at each x.</summary>
    ActivateCameraOnTouch[] BuildPhotos(params float[] xs)
    {
        AddMainCamera(new Vector3(0, 0, -10));
        _canvas = Add<Canvas>("Canvas");
        _handler = Add<ImageTargetBehaviour>("target").gameObject.AddComponent<CustomTrackableEventHandler>();
        var photos = xs.Select(x =>
        {
            var photo = Add<BoxCollider>("photo" + x, _handler).gameObject.AddComponent<ActivateCameraOnTouch>();
            photo.transform.position = new Vector3(x, 0, 0);
            photo.goCameraFullscreen = new GameObject("fullscreen" + x);
            return photo;
        }).ToArray();
        Run();
        // The target is reported tracked only after a frame has set the photos up.
        _handler.GetComponent<ImageTargetBehaviour>().ReportStatus(TrackableBehaviour.Status.TRACKED);
        return photos;
    }

    static void Touch(float x)
    {
        Input.PressMouse(new Vector3(x, 0, 0));
        Run();
    }

    [Fact]
    public void TouchOpensThePhotoFullScreenAndTheNextTouchClosesIt()
    {
        var photo = BuildPhotos(0).Single();
        // A touch at x 40 misses the photo at 0 and opens nothing.
        Touch(40);
        Assert.False(photo.goCameraFullscreen.activeSelf);
        Touch(0);
        // Full screen disables the Canvas and the target's handler. The next touch, even off the
        // photo, closes it and enables both again.
        Assert.True(photo.goCameraFullscreen.activeSelf && !_canvas.enabled && !_handler.enabled);
        Touch(40);
        Assert.True(!photo.goCameraFullscreen.activeSelf && _canvas.enabled && _handler.enabled);
    }

    [Fact]
    public void FullScreenModeDisablesTheOtherTouchables()
    {
        var photos = BuildPhotos(0, 5);
        var manager = Add<ARGreenManager>();
        manager.arrayOfInteractibleTouch = photos;
        var reload = Add<ReloadOnPause>();
        Run();
        Touch(5);
        // While photo 5 is full screen the manager disables the other photo, and closing it brings
        // that photo back.
        Assert.True(photos[1].goCameraFullscreen.activeSelf && !photos[0].enabled);
        Touch(0);
        Assert.True(!photos[1].goCameraFullscreen.activeSelf && photos[0].enabled);

        manager.ClickLinkBtn();
        Assert.Equal("http://www.retailer.example/catalogue/organic-range", Application.openedURLs.Single());
        // The first resume message does not reload; the second loads scene 0.
        reload.gameObject.SendMessage("OnApplicationPause", false);
        Assert.Empty(SceneManager.loadedScenes);
        reload.gameObject.SendMessage("OnApplicationPause", false);
        Assert.Equal(new[] { 0 }, SceneManager.loadedScenes);
    }

    [Fact]
    public void ResumeReloadsSceneZero()
    {
        var reload = Add<ReloadOnPause>();
        Run();
        reload.gameObject.SendMessage("OnApplicationPause", true);
        Assert.Empty(SceneManager.loadedScenes);
        reload.gameObject.SendMessage("OnApplicationPause", false);
        Assert.Equal(new[] { 0 }, SceneManager.loadedScenes);
        // After the reload the ReloadOnPause component has been destroyed.
        Assert.False(reload);
    }
}
