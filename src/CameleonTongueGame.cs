/*
 * Relays a level's outcome and sound requests to subscribers: EndLevel spawns the particle effect
 * at the given point and raises LevelDone(0) once that effect reports done, and MakeSound forwards
 * its id through DoSound.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;

public class CameleonTongueGame : MonoBehaviour {

	//return 0 = good end;
	public event UnityEngine.Events.UnityAction<int> LevelDone;

	public event UnityEngine.Events.UnityAction <int> DoSound;

	public ParticleSystemCleaner goodEffectPrefab;

	public void EndLevel(Vector3 goodEffectPosition)
	{
		ParticleSystemCleaner goodEffect = Instantiate(goodEffectPrefab, goodEffectPosition, Quaternion.identity);
		goodEffect.ParticleSystemDone += GoodEffectDone;
	}

	void GoodEffectDone (ParticleSystemEvent target)
	{
		if (LevelDone != null)
		{
			LevelDone(0);
		}
	}

	public void MakeSound(int soundType)
	{
		if (DoSound != null)
		{
			DoSound(soundType);
		}
	}
}
