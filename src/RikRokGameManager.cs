using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the score and the lives left of the RikRok game and shows them. When no life is left the
/// game is over and the spawner stops.
/// </summary>
public class RikRokGameManager : MonoBehaviour
{
    static public RikRokGameManager instance;

    public RokAnimationControl rokAnimatorControl;
    public Spawner spawner;
    public int numberOfLives = 3;
    public Text textScore;
    public Text textLives;

    private int _score;
    private int _livesLeft;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        _livesLeft = numberOfLives;
        ShowScoreAndLives();
    }

    public void GoodPoint()
    {
        _score++;
        ShowScoreAndLives();
    }

    public void LoseLife()
    {
        if (_livesLeft > 0)
        {
            _livesLeft--;
        }
        ShowScoreAndLives();
        if (_livesLeft == 0)
        {
            // Game over : no more oranges, not even the one on its way.
            spawner.enabled = false;
            spawner.StopCoroutine("SpawnCoroutine");
        }
    }

    private void ShowScoreAndLives()
    {
        textScore.text = string.Empty + _score;
        textLives.text = string.Empty + _livesLeft;
    }
}
