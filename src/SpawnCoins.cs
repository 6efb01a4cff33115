/*
 * At start, gathers Platform-tagged objects lying wholly to the right of the object named inmate,
 * then places numberOfCoins coin copies on randomly chosen platforms. Each coin lands at a random
 * x within its platform's half-width and 1.5 units above the platform's centre, and is parented
 * under this object. A platform receives at most one coin.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpawnCoins : MonoBehaviour
{

    public GameObject coinPrefab;
    public int numberOfCoins;
    private List<GameObject> coins;
    private Transform inmateTransform;

    void Start()
    {
        coins = new List<GameObject>();
        inmateTransform = GameObject.Find("inmate").transform;
        List<GameObject> platformsbeyondInmate = GameObject.FindGameObjectsWithTag("Platform").ToList();
        List<GameObject> platformsProcessed = new List<GameObject>();
        for (int i = 0; i < platformsbeyondInmate.Count; i++)
        {
            // Left edge is centre x minus the sprite's half-width; sprite extents are in sprite
            // units and are not multiplied by the transform's scale.
            if (platformsbeyondInmate[i].transform.position.x - platformsbeyondInmate[i].GetComponent<SpriteRenderer>().sprite.bounds.extents.x > inmateTransform.position.x)
            {
                if (platformsbeyondInmate[i].transform.name == "startingPlatform")
                {
                    Debug.Log("Platform Left edge Pos: " + (platformsbeyondInmate[i].transform.position.x + platformsbeyondInmate[i].GetComponent<SpriteRenderer>().sprite.bounds.extents.x));
                    Debug.Log("Player Pos: " + inmateTransform.position.x);
                }
                platformsProcessed.Add(platformsbeyondInmate[i]);
            }
        }
        for (int i = 0; i < numberOfCoins; i++)
        {
            // The int overload of Random.Range excludes the upper value, so the index is always
            // within the list.
            int index = Random.Range(0, platformsProcessed.Count);
            float extentsX = platformsProcessed[index].GetComponent<SpriteRenderer>().sprite.bounds.extents.x;
            coins.Add(GameObject.Instantiate(coinPrefab));
            coins[i].transform.position = platformsProcessed[index].transform.position;
            coins[i].transform.position = new Vector3(coins[i].transform.position.x + Random.Range(-extentsX, extentsX), coins[i].transform.position.y + 1.5f, coins[i].transform.position.z);
            coins[i].transform.parent = transform;
            // Removing the platform keeps it from being chosen again; numberOfCoins must not
            // exceed the qualifying platform count, or indexing the emptied list throws.
            platformsProcessed.Remove(platformsProcessed[index]);
        }
    }

    void Update()
    {

    }
}
