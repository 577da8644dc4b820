// Tongue levels: the chameleon shoots its tongue at the pointer; the tip pushes metal, grabs the CD
// or the wood by its spring, hangs on the circle; the CD brought to the cameleon ends the level.
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class CameleonTongueLevelManagerScene
    {
        public static void Build()
        {
            Scene.Camera();
            CameleonTongueLevelManager manager = Scene.Obj("CameleonTongueLevelManager").AddComponent<CameleonTongueLevelManager>();
            manager.clickFX = Scene.Sound("click");
            manager.goodFX = Scene.Sound("good");
            manager.replayButton = Scene.Clickable("replay", 8, 4);
            ParticleSystemCleaner effect = Scene.Effect<ParticleSystemCleaner>("goodEffect");
            // Both levels share one good effect.
            manager.levels = new[] { Level(0, effect), Level(1, effect) };
        }

        static CameleonTongueGame Level(int index, ParticleSystemCleaner effect)
        {
            CameleonTongueGame level = Engine.Prefab(Scene.Obj("level_" + index)).AddComponent<CameleonTongueGame>();
            level.goodEffectPrefab = effect;
            Transform root = level.transform;
            // The background is a clickable stretched 20 by 12 around the origin.
            Scene.Clickable("bg", 0, 0, root).transform.localScale = new Vector3(20, 12, 1);
            GameObject cameleon = Scene.Clickable("cameleon", -6, -2, root);
            // The tongue is a child of the cameleon, and its controller points back to the level
            // through mainScript.
            CameleonController tongue = Scene.Obj("tongue", -5.5f, -1.5f, cameleon.transform).AddComponent<CameleonController>();
            tongue.mainScript = level;
            tongue.lineRenderer = tongue.gameObject.AddComponent<LineRenderer>();
            // The tongue line has two points.
            tongue.lineRenderer.positionCount = 2;
            tongue.tongueTop = Scene.Obj("tongueTop", -5.5f, -1.5f, tongue.transform);
            tongue.tongueTopRigidBody2D = tongue.tongueTop.AddComponent<Rigidbody2D>();
            // A kinematic body is moved by code rather than by forces. The trigger collider
            // reports contacts without pushing anything.
            tongue.tongueTopRigidBody2D.isKinematic = true;
            tongue.tongueTopCircleCollider2D = tongue.tongueTop.AddComponent<CircleCollider2D>();
            tongue.tongueTopCircleCollider2D.isTrigger = true;
            tongue.tongueTopSpringJoint2D = tongue.tongueTop.AddComponent<SpringJoint2D>();
            // The tip's spring starts disabled.
            tongue.tongueTopSpringJoint2D.enabled = false;
            // The visible tip is a child of the level root, not of the tongue. It is linked to the
            // tongue and to tongueTop through parentTransform and endPos.
            TongueTopController tip = Scene.Sprite("tongueTip", -5.5f, -1.5f, root).AddComponent<TongueTopController>();
            tip.parentTransform = tongue.transform;
            tip.endPos = tongue.tongueTop.transform;
            // The CD is at y 2 in level 0 and y 1 in level 1.
            tongue.eatCD = Body("CD", 3, 2 - index, root).gameObject;
            // Only wood's disabled spring is kept. Metal and circle are created without being
            // assigned to any field.
            tongue.woodSpringJoints2D = new[] { Body("wood", 0, 3, root).GetComponent<SpringJoint2D>() };
            Body("metal", 2, -3, root);
            Scene.Clickable("circle", -1, 4, root);
            return level;
        }

        /// <summary>A loose object resting in the level, with a spring that is off until the tongue grabs it.</summary>
        static Rigidbody2D Body(string name, float x, float y, Transform root)
        {
            GameObject go = Scene.Clickable(name, x, y, root);
            go.AddComponent<SpringJoint2D>().enabled = false;
            Rigidbody2D body = go.AddComponent<Rigidbody2D>();
            // A gravity scale of 0 keeps the bodies where they are placed until something moves
            // them.
            body.gravityScale = 0;
            return body;
        }
    }
}
