using UnityEngine;

/// <summary>
/// Holds the particle prefabs that PlayerController spawns.
/// </summary>
public class Allparticles : MonoBehaviour {
	public static Allparticles instance;
	public GameObject HealthPowerUpParticle, TimePowerUpParticle, hitfireParticle;
	void Awake () {
		instance = this;
	}
}
