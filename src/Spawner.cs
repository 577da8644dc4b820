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

    private Randomizer spawner;

    public Spawner() { }

    public void Init()
    {
        spawner = new Randomizer(spawnPrefabs);
    }

    public Molecule_Script SpawnWaves()
    {
        // Refills the random pool when all prefabs were drawn, so getRandom always has a choice.
        if (spawner.randomRule.hasNumbersLeft() == false)
        {
            spawner.randomRule.Reset();
        }
        Molecule_Script result;

        Molecule_Script objectToSpawn = spawnPrefabs[spawner.getRandom(false)];
        Quaternion spawnRoatation = Quaternion.identity;

        result = (Molecule_Script)Instantiate(objectToSpawn, transform.position, spawnRoatation);
        // Launched from the spawner toward the target point with the given force.
        Geom.launchObj(result.gameObject, transform.position, goToThisPositions.transform.position, LauchForce);

        return result;
        
    }

}
