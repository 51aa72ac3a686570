/*
 * Each arrival marker adds itself to a shared static list on Awake and leaves it on destroy, so
 * the spawner can choose enemy destinations.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArrivageDetection : MonoBehaviour
{
    void Awake()
    {
        if(EnnemyContent.ArrivageList == null)
        {
            EnnemyContent.ArrivageList = new List<ArrivageDetection>();
        }
        EnnemyContent.ArrivageList.Add(this);
    }
    void OnDestroy()
    {
        EnnemyContent.ArrivageList.Remove(this);
    }
    void Update()
    {
    
    }
}
