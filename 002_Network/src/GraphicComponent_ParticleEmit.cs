/*
 * Calls Play on an attached ParticleSystem each time the object is enabled; without one, nothing
 * happens.
 */
using UnityEngine;

[AddComponentMenu("RenneRa/GraphicComponent/ParticleEmit")]
public class GraphicComponent_ParticleEmit : MonoBehaviour
{

	void EmitParticle()
	{
        ParticleSystem pEmitter = GetComponent<ParticleSystem>();
        if (pEmitter != null)
        {
            pEmitter.Play();
        }

    }


	void OnEnable()
	{
		EmitParticle();
	}

}
