/*
 * Spawns a meteor at a random point along a line through the spawner, with spawnRate used as the
 * number of seconds between spawns.
 */
using UnityEngine;

public class MeteorSpawner : MonoBehaviour
{
    public GameObject meteorPrefab;  // префаб метеорита
    public float spawnRate = 1f;     // частота появления метеоритов в секунду
    public float spawnLineYOffset;   // смещение линии спавна по глобальной оси Y

    private float nextSpawnTime;

    void Start()
    {
    }

    void Update()
    {
        if (Time.time >= nextSpawnTime)
        {
            SpawnMeteor();
            // nextSpawnTime starts at 0, so the first meteor appears on the first frame.
            nextSpawnTime = Time.time + spawnRate;
        }
    }

    void SpawnMeteor()
    {
        float spawnX = Random.Range(-1.9f, 1.9f);
        Vector3 spawnPosition = transform.position + transform.right * spawnX - transform.up * spawnLineYOffset;
        Instantiate(meteorPrefab, spawnPosition, Quaternion.identity);
    }
}
