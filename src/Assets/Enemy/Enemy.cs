/*
 * Base class for zombie scripts: health values, dead and attacking flags, zombie kind, and empty
 * overridable hooks.
 */
using UnityEngine;

public enum ZombieType { NormalEnenmy, RunnerZ, BlasterZ, FireZ, DeformZ, HealthPZ, DiffusePZ, NitroPZ, ShieldPZ, TimePZ }

public class Enemy : MonoBehaviour {

	public float maxHealth, healthValue;
	public bool isdead, Attcking;
	public ZombieType Ztype;

	public virtual void HealthReduce()
	{
	}
	public virtual void collectPower()
	{
	}
}
