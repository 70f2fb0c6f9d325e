/*
 * Groups every ParticleSystem under this object so they play or stop together; isPlaying checks
 * only the first one found.
 */
using UnityEngine;

public class FinishParticles : MonoBehaviour
{
	private ParticleSystem[] particles;

	public bool isPlaying
	{
		get
		{
			return particles[0].isPlaying;
		}
	}

	private void Awake()
	{
		particles = GetComponentsInChildren<ParticleSystem>();
	}

	public void Stop()
	{
		foreach (var p in particles)
		{
			p.Stop();
			p.Clear();
		}
	}

	public void Play()
	{
		foreach (var p in particles)
		{
			p.Play();
		}
	}
}
