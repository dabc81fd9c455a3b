/*
 * Spawns objects at random times. Once minTimeBetween2Spawns has passed, each frame has a
 * percentOfChanceToSpawnPerFrame percent chance to spawn, and at maxTimeBetween2Spawns a spawn is
 * forced. Each spawn first places a ground marker below a randomly chosen spawn point, or below
 * this transform when none are set. Half a second later it creates the prefab under that point,
 * gives it the marker for OrangeBehaviour to remove, and sets its rigidbody drag.
 */
using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour
{
    public float percentOfChanceToSpawnPerFrame = 1;
    public float minTimeBetween2Spawns = 1;
    public float maxTimeBetween2Spawns = 2;
    public float rigidbodyDragValue;

    public Object prefabToSpawn;
    public Object prefabPositionOnSol;
    public Transform[] transformsToSpawnRandomly;

    private float _timeAtLastSpawn;

    void Start()
    {
        _timeAtLastSpawn = Time.time;
    }

    void Update()
    {
        float timeBetween2Spawns = Time.time - _timeAtLastSpawn;
        if (timeBetween2Spawns >= maxTimeBetween2Spawns)
        {
            StartCoroutine("SpawnCoroutine");
        }
        else if (timeBetween2Spawns > minTimeBetween2Spawns)
        {
            float randomValueForSpawn = Random.Range(0f, 100f);
            // A value of 1 means about one frame in a hundred spawns within the window.
            if (randomValueForSpawn <= percentOfChanceToSpawnPerFrame)
            {
                StartCoroutine("SpawnCoroutine");
            }
        }
    }

    IEnumerator SpawnCoroutine()
    {
        // The timer resets as soon as the coroutine starts, before its half-second wait, so Update
        // does not start more spawns in the next frames.
        _timeAtLastSpawn = Time.time;

        // spawn position
        GameObject goPositionOnSol = Instantiate(prefabPositionOnSol) as GameObject;

        Transform tParent = transform;
        if (transformsToSpawnRandomly.Length > 0)
        {
            int randomValueForTransform = Random.Range(0, transformsToSpawnRandomly.Length);
            tParent = transformsToSpawnRandomly[randomValueForTransform];
        }

        goPositionOnSol.transform.SetParent(transform);
        // The marker takes the point's world x and z at height 0, but is parented to the spawner.
        goPositionOnSol.transform.position = new Vector3(tParent.position.x, 0, tParent.position.z);

        yield return new WaitForSeconds(0.5f);

        // spawn objet
        GameObject goSpawned = Instantiate(prefabToSpawn) as GameObject;
        goSpawned.transform.SetParent(tParent);
        goSpawned.transform.localPosition = Vector3.zero;
        OrangeBehaviour ob = goSpawned.GetComponentInChildren<OrangeBehaviour>();
        if (ob != null)
        {
            ob.goPositionPrevision = goPositionOnSol;
        }
        Rigidbody rb = goSpawned.GetComponent<Rigidbody>();
        if (rb != null)
        {
            rb.drag = rigidbodyDragValue;
        }
    }
}
