/*
 * Init must run before SpawnWaves. Each spawn picks a prefab, refilling the random pool once it is
 * used up, places it at the spawner and hands it to Geom.launchObj toward goToThisPositions with
 * LauchForce.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;

public class Spawner : MonoBehaviour
{
    public Molecule_Script[] spawnPrefabs;
    public GameObject goToThisPositions;
    public float LauchForce;
    public float spawnWait;
    public float startWait;

    private Randomizer prefabRandomizer;

    public void Init()
    {
        prefabRandomizer = new Randomizer(spawnPrefabs);
    }

    public Molecule_Script SpawnWaves()
    {
        if (prefabRandomizer.randomRule.hasNumbersLeft() == false)
        {
            prefabRandomizer.randomRule.Reset();
        }

        Molecule_Script objectToSpawn = spawnPrefabs[prefabRandomizer.getRandom(false)];

        Molecule_Script result = Instantiate(objectToSpawn, transform.position, Quaternion.identity);
        Geom.launchObj(result.gameObject, transform.position, goToThisPositions.transform.position, LauchForce);

        return result;
        
    }

}
