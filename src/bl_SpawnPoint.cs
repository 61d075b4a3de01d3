using UnityEngine;

/// <summary>
/// A point the player can spawn at, anywhere within SpawnRadius. It is in SpawnManager's list while enabled.
/// </summary>
public class bl_SpawnPoint : MonoBehaviour
{
    public float SpawnRadius;

    private void OnEnable()
    {
        SpawnManager.RegisterSpawnPoint(this);
    }

    private void OnDisable()
    {
        SpawnManager.UnRegisterSpawnPoint(this);
    }
}
