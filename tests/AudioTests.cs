/*
 * Runs the sound components against a target whose status the test reports directly. A TRACKED
 * report starts the sounds, virtual button presses toggle them, and NOT_FOUND stops them.
 * BuildSoundButtons must run before Press or Source can find anything. The distance test instead
 * places a main camera in front of the target and checks which sources are heard.
 */
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;
using Status = Vuforia.TrackableBehaviour.Status;

public class AudioTests : SceneTest
{
    ImageTargetBehaviour _target;
    ARAudioVirtualButtonsManager _manager;

    /// <summary>
    /// Creates sound0 to sound2 and, under the target, virtual buttons named 0 to 2 (each name
    /// after its five-letter prefix). sound2 lists sound1 as incompatible, and the default index 7
    /// lies outside the three sounds.
    /// </summary>
    void BuildSoundButtons(bool audioFade)
    {
        _target = Add<ImageTargetBehaviour>("target");
        var handler = _target.gameObject.AddComponent<CustomTrackableEventHandler>();
        _manager = _target.gameObject.AddComponent<ARAudioVirtualButtonsManager>();
        _manager.audios = Enumerable.Range(0, 3).Select(i => Add<AudioVirtualButton>("sound" + i)).ToArray();
        foreach (var audio in _manager.audios)
        {
            audio.audioSource = audio.GetComponent<AudioSource>();
            audio.fadeVolumeSpeed = 0.3f;
            Add<VirtualButtonBehaviour>(audio.name.Substring(5), _target);
        }
        _manager.audios[2].incompatiblesAudioVirtualButtons = new[] { _manager.audios[1] };
        _manager.trackerEventHandler = handler;
        _manager.idxAudioActivatedByDefault = new[] { 0, 7 };
        _manager.audioFade = audioFade;
        // One frame lets the new components set themselves up before any status is reported.
        Run();
    }

    /// <summary>
    /// Presses the one virtual button under the target with that name; Single throws if none or
    /// several match.
    /// </summary>
    void Press(string button)
    {
        _target.GetComponentsInChildren<VirtualButtonBehaviour>().Single(b => b.name == button).Press();
    }

    AudioSource Source(int i)
    {
        return _manager.audios[i].audioSource;
    }

    [Fact]
    public void ButtonsToggleTheirSoundsWhileTheTargetIsTracked()
    {
        BuildSoundButtons(false);
        _target.ReportStatus(Status.TRACKED);
        // Tracking plays all three sources but unmutes only default index 0; the out-of-range 7
        // changes nothing.
        Assert.True(_manager.audios.All(a => a.audioSource.isPlaying));
        Assert.Equal(new[] { false, true, true }, _manager.audios.Select(a => a.audioSource.mute));

        Press("1");
        Assert.False(Source(1).mute);
        // Pressing 2 unmutes it and, through its incompatible list, mutes 1; a second press on 2
        // toggles it back to muted.
        Press("2");
        Assert.True(!Source(2).mute && Source(1).mute);
        Press("2");
        Assert.True(Source(2).mute);

        // With onlyPressToActivate set, a press on the already active sound 0 leaves it active and
        // audible instead of toggling it off.
        _manager.onlyPressToActivate = true;
        Press("0");
        Assert.True(_manager.audios[0].isActivated && !Source(0).mute);

        _target.ReportStatus(Status.NOT_FOUND);
        Assert.DoesNotContain(_manager.audios, a => a.audioSource.isPlaying);
    }

    [Fact]
    public void WithFadeTheVolumeMovesInsteadOfMuting()
    {
        BuildSoundButtons(true);
        _target.ReportStatus(Status.TRACKED);
        // Four frames of 1/64 s let the volumes settle: the default sound full, the other two
        // silent.
        Run(4);
        Assert.Equal(new[] { 1f, 0f, 0f }, _manager.audios.Select(a => a.audioSource.volume));
        // With audioFade on, deactivating sound 0 brings its volume to zero while mute stays
        // false.
        Press("0");
        Run(4);
        Assert.Equal(0f, Source(0).volume);
        Assert.False(Source(0).mute);
    }

    [Fact]
    public void DistanceChoosesWhichSourcesAreHeard()
    {
        // The camera sits one unit from the target at the origin, which is the distance the debug
        // text is expected to show.
        var camera = AddMainCamera(new Vector3(0, 0, -1));
        var debug = Add<TextMesh>("debug").gameObject.AddComponent<DebugText>();
        var target = Add<ImageTargetBehaviour>("target");
        var combination = target.gameObject.AddComponent<ARAudioCombination>();
        combination.trackerEventHandler = target.gameObject.AddComponent<CustomTrackableEventHandler>();
        // near carries AudioFadeVolume and is expected to change in volume; far is a bare
        // AudioSource and is expected to be muted or unmuted instead.
        var near = Add<AudioFadeVolume>("near").GetComponent<AudioSource>();
        var far = Add<AudioSource>("far");
        var icon = Add<MeshRenderer>("icon");
        combination.fadeVolumeSpeed = 0.5f;
        // The ranges overlap between 1.5 and 2, so distance 1 is inside near's range only and
        // distance 3 inside far's only.
        combination.audioParams = new[]
        {
            new ARAudioCombination.AudioParams { audioSource = near, iconeRenderer = icon, minDistance = 0, maxDistance = 2 },
            new ARAudioCombination.AudioParams { audioSource = far, minDistance = 1.5f, maxDistance = 5 },
        };
        Run();
        target.ReportStatus(Status.TRACKED);
        Run(3);
        Assert.True(near.isPlaying && far.isPlaying && far.mute);
        Assert.Equal(1f, near.volume);
        Assert.Equal(Color.yellow, icon.material.color);
        Assert.Equal("distance = 1", debug.GetComponent<TextMesh>().text);

        // At distance 3 near is out of range and fades to zero, while far comes into range and is
        // unmuted.
        camera.transform.position = new Vector3(0, 0, -3);
        Run(3);
        Assert.True(near.volume == 0f && !far.mute);
        target.ReportStatus(Status.NOT_FOUND);
        Assert.False(near.isPlaying || far.isPlaying);
    }
}
