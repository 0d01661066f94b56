/*
 * Steers the live particles of the attached ParticleSystem toward a target position, which starts
 * at the object's position and is changed by SetTargetPos. Each Update copies the particles out
 * and records each particle's position and velocity the first frame it is seen. It then blends the
 * velocity from that start toward a speed of 15 along the current direction to the target and
 * writes the particles back.
 */
using UnityEngine;
using System.Collections.Generic;

public class GraphicComponent_PaticleMoveTarget : MonoBehaviour
{
	protected ParticleSystem			pSys = null;
	protected ParticleSystem.Particle[]	m_Particles;
	protected Vector3					vTargetPos;


	/// <summary>
	/// Keyed by each particle's random seed, which stays the same over its life, so the start values
	/// are kept from the frame it is first seen. Entries are never removed.
	/// </summary>
	private Dictionary<uint, Vector3> StartVel 	= new Dictionary<uint, Vector3>();
	private Dictionary<uint, Vector3> StartPos 	= new Dictionary<uint, Vector3>();

	public void SetTargetPos(Vector3 vPos)
	{
		vTargetPos = vPos;
	}
	

	void Awake()
	{
		pSys = GetComponent<ParticleSystem>();
		vTargetPos = transform.position;
	}


	void Update()
	{
		if(pSys == null)
			return;

		InitializeIfNeeded();

		if(m_Particles.Length < 1)
			return;

		int aliveParticles = pSys.GetParticles(m_Particles);
		for (int i =0; i < aliveParticles; i++)
		{
			if(!StartVel.ContainsKey(m_Particles[i].randomSeed))
			{
				StartPos.Add(m_Particles[i].randomSeed, m_Particles[i].position);
				StartVel.Add(m_Particles[i].randomSeed, m_Particles[i].velocity);
			}

			Vector3 curDir 		= (vTargetPos - m_Particles[i].position).normalized;
			Vector3 startDir 	= (vTargetPos - StartPos[m_Particles[i].randomSeed]).normalized;

			float fDot			= Vector3.Dot(curDir, startDir);

			// A non-positive dot means the direction to the target has turned 90 degrees or more
			// from the starting one, as after passing it, so the particle keeps its velocity.
			if(fDot <= 0)
				continue;

			// Fraction of life used: startLifetime 2 and lifetime 1.5 give 0.25.
			float ratio 	= (m_Particles[i].startLifetime - m_Particles[i].lifetime) / m_Particles[i].startLifetime;


			
			m_Particles[i].velocity = new Vector3(
			                                      interpolate(StartVel[m_Particles[i].randomSeed].x, curDir.x * 15f, ratio),
			                                      interpolate(StartVel[m_Particles[i].randomSeed].y, curDir.y * 15f, ratio),
			                                      interpolate(StartVel[m_Particles[i].randomSeed].z, curDir.z * 15f, ratio));
		}

		pSys.SetParticles(m_Particles, aliveParticles);
	}

	/// <summary>
	/// Quadratic ease-in: start 2, end 10 and val 0.5 give 8 * 0.25 + 2 = 4.
	/// </summary>
	public static float interpolate(float start, float end, float val) {
		end 	-= start;
		return (end * val * val + start);
	}


	void InitializeIfNeeded()
	{
		if (m_Particles == null || m_Particles.Length < pSys.maxParticles)
			m_Particles = new ParticleSystem.Particle[pSys.maxParticles];
	}
}
