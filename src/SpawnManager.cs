/*
 * Spawns the player cat at a random registered spawn point, plus a companion when the current
 * friend is purchased. Spawn points live in a static list filled through RegisterSpawnPoint and
 * UnRegisterSpawnPoint, so the list is shared by all SpawnManager instances.
 */
using System.Collections.Generic;
using UnityEngine;
using DogSimulator;

public class SpawnManager : MonoBehaviour {

    [SerializeField] private CatController m_Cats;
    [SerializeField] private CatFriend m_CatFriend;


    private void GetSpawnPoint(out Vector3 position, out Quaternion rotation) {
        // With an empty list, an error is logged and the spawn falls back to the world origin with
        // no rotation.
        if (spawnList.Count <= 0) {
            Debug.LogError("Doesn't have spawn point in scene");
            position = Vector3.zero;
            rotation = Quaternion.identity;
            return;
        }

        int randIndex = Random.Range(0, spawnList.Count);

        // Only x and z of a point inside the unit sphere are used, which gives a horizontal offset
        // of at most SpawnRadius.
        Vector3 randomPosition = Random.insideUnitSphere * spawnList[randIndex].SpawnRadius;

        position = spawnList[randIndex].transform.position + new Vector3(randomPosition.x, 0, randomPosition.z);
        rotation = spawnList[randIndex].transform.rotation;

    }

    static private List<bl_SpawnPoint> spawnList = new List<bl_SpawnPoint>();
    static public void RegisterSpawnPoint(bl_SpawnPoint point) {
        spawnList.Add(point);
    }

    static public void UnRegisterSpawnPoint(bl_SpawnPoint point) {
        spawnList.Remove(point);
    }

    public void SpawnPlayer() {

        Vector3 spawnPosition = Vector3.zero;
        Quaternion rotation = Quaternion.identity;

        GetSpawnPoint(out spawnPosition, out rotation);

        GameManager.Instance.playerCat = Instantiate(m_Cats, spawnPosition, rotation);
        FindObjectOfType<SmoothFollow>().target = GameManager.Instance.playerCat.transform;

        // The friend spawns 0.5 units lower in both x and z, with the same rotation as the cat.
        if (PlayerManager.Instance.playerData.customizableItem.friends[PlayerManager.Instance.playerData.currentFriend].isPurchased) {
            Vector3 AddSpawnPosition = new Vector3(spawnPosition.x - 0.5f, spawnPosition.y, spawnPosition.z - 0.5f);
            Instantiate(m_CatFriend, AddSpawnPosition, rotation);
        }
    }
}
