using UnityEngine;

/// <summary>
/// timeBeforeBegin seconds after it starts, turns its object at speedRotation degrees a second
/// about an axis drawn at random.
/// </summary>
public class RandomRotation : MonoBehaviour
{
    public float speedRotation;
    public float timeBeforeBegin;

    private Vector3 _axis;
    private float _startTime;

    // Use this for initialization
    void Start()
    {
        _axis = Random.onUnitSphere;
        _startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - _startTime >= timeBeforeBegin)
        {
            transform.Rotate(_axis, speedRotation * Time.deltaTime);
        }
    }
}
