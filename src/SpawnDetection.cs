/*
 * Each spawn point adds itself to a shared static list on Awake and leaves it on destroy, so the
 * spawner can choose among them.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnDetection : MonoBehaviour
{

    void Awake()
    {
        if(EnnemyContent.Spawnlist == null)
        {
            EnnemyContent.Spawnlist = new List<SpawnDetection>();
        }
        EnnemyContent.Spawnlist.Add(this);
    }
    void OnDestroy()
    {
        EnnemyContent.Spawnlist.Remove(this);
    }
    void Update()
    {
    
    }
}
