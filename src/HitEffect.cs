/*
 * Tints every listed particle system by setting _TintColor on its renderer's material.
 */
using UnityEngine;

public class HitEffect : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem[] _particles;

	public void setColor(Color c)
	{
		for (int i = 0; i < this._particles.Length; i++)
		{
			this._particles[i].gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", c);
		}
	}
}
