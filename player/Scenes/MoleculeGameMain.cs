// MoleculeGameMain: spawners launch molecules whose atoms show three-digit numbers; odd atoms are the answers.
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class MoleculeGameMainScene
    {
        public static void Build()
        {
            Scene.Camera();
            Scene.Sprite("spinner", 12, 8).AddComponent<SpinnerRotate>();
            MoleculeGameMain game = Scene.Obj("MoleculeGameMain").AddComponent<MoleculeGameMain>();
            game.lifeHUD = Scene.Lives(3, -8, 4);
            game.goodFX = Scene.Sound("good");
            game.badFX = Scene.Sound("bad");
            game.stretchFX = Scene.Effect<ParticleSystemCleaner>("stretchFX").gameObject;
            // There are two templates: molecule_0 with two atoms and molecule_1 with three.
            Molecule_Script[] molecules = { Molecule(0, 2), Molecule(1, 3) };
            // from[i] pairs with to[i]. The loop walks from.Length and indexes to, so both arrays
            // must be the same length.
            Vector2[] from = { new Vector2(-15, -7), new Vector2(-18, 2), new Vector2(0, -8) }, to = { new Vector2(10, 8), new Vector2(14, 0), new Vector2(0, 10) };
            game.spawners = new Spawner[from.Length];
            for (int i = 0; i < from.Length; i++)
            {
                Spawner spawner = game.spawners[i] = Scene.Obj("spawner_" + i, from[i].x, from[i].y).AddComponent<Spawner>();
                // Every spawner holds a reference to this same array, not a copy.
                spawner.spawnPrefabs = molecules;
                spawner.goToThisPositions = Scene.Obj("target_" + i, to[i].x, to[i].y);
                spawner.LauchForce = 3;
            }
        }

        /// <summary>A floating molecule template with clickable atoms atom_0.., each with three digits (hundreds first).</summary>
        static Molecule_Script Molecule(int index, int atoms)
        {
            GameObject go = Engine.Prefab(Scene.Obj("molecule_" + index));
            // A zero gravity scale keeps the molecule from falling under physics.
            go.AddComponent<Rigidbody2D>().gravityScale = 0;
            Molecule_Script molecule = go.AddComponent<Molecule_Script>();
            molecule.atom = new Atom[atoms];
            for (int i = 0; i < atoms; i++)
            {
                // Atoms are two units apart along x, at world positions, because Scene.Obj sets
                // the world position after parenting.
                Atom atom = molecule.atom[i] = Scene.Clickable("atom_" + i, i * 2, 0, go.transform).AddComponent<Atom>();
                // Scene.Digits returns the units first, right to left. For atom 0 the digits sit
                // at x 0.5, 0 and -0.5. After the reverse, index 0 is digit_2 at -0.5, the
                // hundreds.
                atom.atomNumbers = Scene.Digits("digit", 3, i * 2 + 0.5f, 0, atom.transform);
                System.Array.Reverse(atom.atomNumbers);
            }
            return molecule;
        }
    }
}
