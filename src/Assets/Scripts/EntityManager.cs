using UnityEngine;

/// <summary>
/// The pools of world entities
/// </summary>
public class EntityManager : Singleton<EntityManager>
{
    /// <summary>
    /// The pooled entities, given by the scene
    /// </summary>
    public GameObject[] mA_Pool;

    protected EntityManager() { }

    public void Initialize()
    {
        DespawnAllPools();
    }

    /// <summary>
    /// Returns every spawned entity to its pool
    /// </summary>
    public void DespawnAllPools()
    {
        foreach (GameObject entity in mA_Pool)
        {
            entity.SetActive(false);
        }
    }
}
