/*
 * Each frame after updates, spawns a splash that lasts half a second wherever an emitter
 * particle's energy exceeds the emitter's maximum, then zeroes that particle's energy.
 */
using System;
using UnityEngine;

[Serializable]
public partial class SplashScript_Legacy : MonoBehaviour
{
	public Transform splash;

	public virtual void LateUpdate()
	{
		Particle[] particles = particleEmitter.particles;
		for (int i = 0; i < particleEmitter.particleCount; i++)
		{
			if (particles[i].energy <= particleEmitter.maxEnergy)
			{
				continue;
			}
			Transform splashCopy = (Transform)UnityEngine.Object.Instantiate(splash, particles[i].position, Quaternion.identity);
			particles[i].energy = 0f;
			UnityEngine.Object.Destroy(splashCopy.gameObject, 0.5f);
		}
		// Assigning the array back applies the zeroed energies to the emitter.
		particleEmitter.particles = particles;
	}

	public virtual void Main()
	{
	}
}
