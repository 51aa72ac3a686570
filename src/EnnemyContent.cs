using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns a random enemy at a random spawn point every 2 or 3 seconds, counted in frames assuming
/// 60 per second.
/// </summary>
public class EnnemyContent : MonoBehaviour
{
    public GameObject[] enemys;

    public static List<SpawnDetection> Spawnlist;
    public static List<ArrivageDetection> ArrivageList;

    public GameObject EnnemySelected;

    public int seconde;
    public int frame;
    // Start is called before the first frame update
    void Start()
    {
        // The tagged templates stay in the scene and are cloned for each spawn.
        enemys = GameObject.FindGameObjectsWithTag("Enemy");
        // Range with ints excludes 4, so this is 2 or 3.
        seconde = Random.Range(2, 4);
    }

    // Update is called once per frame
    void Update()
    {
        frame++;
        if (frame % (60 * seconde) == 0)
        {
            frame = 0;
            RandomEnnemy();
            SpawnEnnemy();
            seconde = Random.Range(2, 4);
        }
    }

    void RandomEnnemy()
    {
        EnnemySelected = enemys[Random.Range(0, enemys.Length)];
    }
    
    void SpawnEnnemy()
    {
        // A template that was shot is gone, and nothing is spawned in its turn.
        if (EnnemySelected == null)
        {
            return;
        }
        // Needs at least one SpawnDetection and one ArrivageDetection in the scene, or indexing
        // fails.
        SpawnDetection spawnPoint = Spawnlist[Random.Range(0, Spawnlist.Count)];
        // The clone is parented beside the template it was copied from, so it outlives it.
        GameObject newobj = Instantiate(EnnemySelected, spawnPoint.transform.position, spawnPoint.transform.rotation, EnnemySelected.transform.parent);
        newobj.SetActive(true);
        newobj.GetComponent<Ennemy>().destination = ArrivageList[Random.Range(0, ArrivageList.Count)].transform;
        newobj.GetComponent<Ennemy>().activate = true;
    }
}
