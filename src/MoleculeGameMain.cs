/*
 * Spawns a molecule from a randomly chosen spawner, gives all its atoms the same parity as the
 * first atom, and repeats every 3.35 seconds. Clicking an atom with an odd number destroys its
 * molecule and counts toward ten, which wins. Clicking an atom with an even number costs a life,
 * and the game is lost at zero.
 */
using UnityEngine;
using System.Collections;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Sound;

public class MoleculeGameMain : MainGameScript
{
    public LifeHUD lifeHUD;
    public AudioClip goodFX;
    public AudioClip badFX;
    public Spawner[] spawners;
    private Randomizer spawnRandom;
    public GameObject stretchFX;

    private int Asked;
    private Molecule_Script molecula;
    private float delay = 3.25f;
    private int toAsk = 10;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;

    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        
        foreach (var spawner in spawners)
        {
            spawner.Init();
        }
        
        // Each spawner must be initialised before it is used, because SpawnWaves relies on a
        // randomizer created in Init.
        spawnRandom = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(spawners);
        StartCoroutine(SpawnMolecule());

    }

    IEnumerator SpawnMolecule()
    {
        molecula = spawners[spawnRandom.getRandom(false)].SpawnWaves();

        for (int i = 0; i < molecula.atom.Length; i++)
        {
            molecula.atom[i].gameObject.AddComponent<MouseEventSystem>()
                .MouseEvent += AtomClicked;
        }

        // This gives each new Atom's Start, which rolls nr, a chance to run before parity is read,
        // so Start can't overwrite the adjusted numbers.
        yield return new WaitForSeconds(0.1f);

        bool isEven;
        if (molecula.atom[0].nr % 2 == 0)
        {
            isEven = true;
        }
        else
        {
            isEven = false;
        }
        molecula.atom[0].setSprites();

        // Atoms are re-rolled until they match the first atom's parity, so a molecule is either
        // all odd (every click good) or all even (every click bad).
        for (int i = 1; i < molecula.atom.Length; i++)
        {
            if (isEven)
            {
                while (molecula.atom[i].nr % 2 != 0)
                {
                    molecula.atom[i].GetNumber();
                }
            }
            else
            {
                while (molecula.atom[i].nr % 2 == 0)
                {
                    molecula.atom[i].GetNumber();
                }
            }
            molecula.atom[i].setSprites();
        }

        yield return new WaitForSeconds(delay);
        // The coroutine restarts itself, so spawning continues for as long as this object runs.
        StartCoroutine(SpawnMolecule());
    }

    void AtomClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.mouseUpAsButton)
        {
            // The clicked atom's parent must carry a Molecule_Script.
            Molecule_Script mole = target.transform.parent.gameObject.GetComponent<Molecule_Script>();
            int indexAtom = System.Array.IndexOf(mole.atom, target.GetComponent<Atom>());

            if (mole.atom[indexAtom].nr % 2 == 0)
            {
                Debug.Log("Bad Click");
                sManager.Play(badFXClip);
                int life = lifeHUD.decreaseLifes();
                if (life == 0)
                {
                    Debug.Log("END GAME BAD");
                    die(GameResult.LOSE);
                }
            }
            else if (mole.atom[indexAtom].nr % 2 != 0)
            {
                sManager.Play(goodFXClip);
                Asked++;
                Instantiate(stretchFX, mole.gameObject.transform.position, Quaternion.identity);
                Destroy(mole.gameObject);
                FinallGame();
            }
        }
        
    }

    public int FinallGame()
    {
        if (Asked >= toAsk)
        {
            Debug.Log("THE GAME IS END");
            die(GameResult.WIN);
        }
        return Asked;
    }



}
