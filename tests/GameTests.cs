/*
 * Plays the catching game frame by frame. BuildGame wires Rok's animator and swipe detector, a
 * spawner with a single lane and an orange prefab, and a game manager with one life, then runs one
 * frame. NextOrange waits until an orange appears in the lane. A hit is simulated by sending
 * OnTriggerEnter with a collider named RokCollider or DestructorCollider, and the result depends
 * on that name and on Rok's lane.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest
{
    RokAnimationControl _rok;
    RikRokGameManager _game;
    Spawner _spawner;

    void BuildGame()
    {
        _rok = Add<Animator>("Rok").gameObject.AddComponent<RokAnimationControl>();
        _rok.animator = _rok.GetComponent<Animator>();
        _rok.swipeDetector = _rok.gameObject.AddComponent<SwipeDetection>();
        _spawner = Add<Spawner>("spawner");
        _spawner.percentOfChanceToSpawnPerFrame = 0;
        var lane = Add<Transform>("lane_left", _spawner);
        lane.position = new Vector3(-2, 5, 3);
        _spawner.transformsToSpawnRandomly = new[] { lane };
        var orange = Add<MeshRenderer>("orange").gameObject.AddComponent<OrangeBehaviour>();
        orange.goExplosionParticles = new GameObject("explosion");
        orange.goExplosionParticles.transform.SetParent(orange.transform);
        orange.goExplosionParticles.SetActive(false);
        _spawner.prefabToSpawn = orange.gameObject;
        _spawner.prefabPositionOnSol = new GameObject("marker");
        _game = Add<RikRokGameManager>("game");
        _game.rokAnimatorControl = _rok;
        _game.spawner = _spawner;
        _game.numberOfLives = 1;
        _game.textScore = Add<Text>("score");
        _game.textLives = Add<Text>("lives");
        Run();
    }

    OrangeBehaviour NextOrange()
    {
        // Polls frames until the lane holds an OrangeBehaviour, relying on the component's
        // conversion to bool, which is false while none exists; RunUntil fails the test after 2000
        // tries.
        RunUntil(() => _spawner.transformsToSpawnRandomly[0].GetComponentInChildren<OrangeBehaviour>());
        return _spawner.transformsToSpawnRandomly[0].GetComponentInChildren<OrangeBehaviour>();
    }

    [Fact]
    public void OrangesScoreInRoksLaneAndCostALifeElsewhere()
    {
        BuildGame();
        // Two seconds are 128 frames. By then the landing marker sits at the lane's x and z with y
        // 0, and the orange itself only appears half a second later at the lane's own position.
        RunSeconds(2f);
        var marker = _spawner.transform.Find("marker(Clone)");
        Assert.Equal(new Vector3(-2, 0, 3), marker.position);
        Assert.False(_spawner.transformsToSpawnRandomly[0].GetComponentInChildren<OrangeBehaviour>());
        RunSeconds(0.5f);
        var orange = NextOrange();
        Assert.Equal(new Vector3(-2, 5, 3), orange.transform.position);

        // Left arrow puts Rok in the left lane, the orange's lane, so the RokCollider hit scores.
        // The test expects the explosion shown, the renderer hidden, the marker destroyed and a
        // score of 1, with the orange gone within a second.
        Press(KeyCode.LeftArrow);
        orange.gameObject.SendMessage("OnTriggerEnter", Add<BoxCollider>("RokCollider"));
        Run();
        Assert.True(orange.goExplosionParticles.activeSelf && !orange.GetComponent<Renderer>().enabled && !marker);
        Assert.Equal("1", _game.textScore.text);
        RunSeconds(1f);
        Assert.False(orange);

        orange = NextOrange();
        // A DestructorCollider hit removes the orange without touching score or lives.
        orange.gameObject.SendMessage("OnTriggerEnter", Add<BoxCollider>("DestructorCollider"));
        RunSeconds(1f);
        Assert.False(orange);

        // Right arrow moves Rok out of the orange's lane; the frames NextOrange runs apply the
        // key, so the hit costs the only life and the score stays 1.
        Input.PressKey(KeyCode.RightArrow);
        orange = NextOrange();
        orange.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("RokCollider").GetComponent<Collider>());
        Assert.Equal("0", _game.textLives.text);
        Assert.Equal("1", _game.textScore.text);
        // With no lives left, no further orange appears during five seconds.
        int oranges = Object.FindObjectsOfType<OrangeBehaviour>().Length;
        RunSeconds(5f);
        Assert.Equal(oranges, Object.FindObjectsOfType<OrangeBehaviour>().Length);
    }

    static void Press(KeyCode key)
    {
        Input.PressKey(key);
        Run();
    }

    /// <summary>
    /// Presses at (100, 100) and releases dx to the side and 10 lower, with one frame each. The
    /// test expects dx 200 to count as a swipe right and -20 not to count.
    /// </summary>
    static void Swipe(float dx)
    {
        Input.PressMouse(new Vector3(100, 100, 0));
        Run();
        Input.ReleaseMouse(new Vector3(100 + dx, 90, 0));
        Run();
    }

    [Fact]
    public void KeysAndSwipesMoveRokBetweenLanesOneAndThree()
    {
        BuildGame();
        // Rok starts centred; two left presses stop at 1 in the Etat integer, and two right
        // presses from the centre stop at 3.
        Assert.Equal(RokAnimationControl.AnimationRokState.Center, _rok.GetAnimationRokState());
        Press(KeyCode.LeftArrow);
        Press(KeyCode.LeftArrow);
        Assert.Equal(1, _rok.animator.GetInteger("Etat"));
        Swipe(200);
        Assert.Equal(RokAnimationControl.AnimationRokState.Center, _rok.GetAnimationRokState());
        Swipe(-20);
        Assert.Equal(RokAnimationControl.AnimationRokState.Center, _rok.GetAnimationRokState());
        Press(KeyCode.RightArrow);
        Press(KeyCode.RightArrow);
        Assert.Equal(3, _rok.animator.GetInteger("Etat"));
        // A second and a half later the test expects root motion to be off.
        RunSeconds(1.5f);
        Assert.False(_rok.animator.applyRootMotion);
    }
}
