/*
 * Holds the player car's health and power-up flags, and reacts to collisions with zombies. Start
 * reads the saved upgrade choice and scales health to match. Update copies health onto
 * GameManager's health bar and raises the level-fail flag when health is exactly 0.
 * OnCollisionEnter reaches the zombie through the hit object's colliderScript. Power-up zombies
 * grant health, time, shield or diffuse, while hostile zombies either take damage or set health to
 * 0. ZombieMovement also drains health directly through the static instance.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerController : MonoBehaviour {

	/// <summary>
	/// Taken from GameManager in Start, so GameManager.instance must already be set when this Start
	/// runs.
	/// </summary>
	GameObject playerHealthImg;
	public float health,maxhealth;
	/// <summary>
	/// isShieldEnabled stops the periodic drain in ZombieMovement.checkAttack; isDiffuseEnable lets
	/// the car survive blaster, fire and deform zombies.
	/// </summary>
	public bool isShieldEnabled,isDiffuseEnable,isNitroEnabled;
	public static PlayerController instance;
	public GameObject FrontBfrUpgrade,AfterUpgrade;
	/// <summary>
	/// Read by ZombieMovement.HealthReduce, which adds a point of damage when this is set and the
	/// power bar is active.
	/// </summary>
	public bool isUpgraded;
	void Start () {
		instance = this;
		print ("selectedPart"+PlayerPrefs.GetInt ("selectedPart"));
		// The upgrade is on only when selectedPart is 2.
		if (PlayerPrefs.GetInt ("selectedPart") == 2) {
			isUpgraded = true;
		} else {
			isUpgraded = false;
		}
		playerHealthImg=GameManager.instance.PlayerHealthBar;
		if (isUpgraded) {
			GameManager.instance.carUpgradeFilling.SetActive (true);
			AfterUpgrade.SetActive (true);
			FrontBfrUpgrade.SetActive (false);
			// Both values are scaled, so with health and maxhealth at 100 both become 150 and the
			// bar ratio stays the same.
			health *=1.5f;
			maxhealth *= 1.5f;
		} else {
			GameManager.instance.carUpgradeFilling.SetActive (false);
			AfterUpgrade.SetActive (false);
			FrontBfrUpgrade.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Unity clamps fillAmount to 0..1, so health above maxhealth shows a full bar.
		playerHealthImg.GetComponent<Image> ().fillAmount = health / maxhealth;
		// Uses an exact comparison: hostile hits set health to 0, and checkAttack only decrements
		// while health is above 0. The fail flag is written on every frame that health stays at 0.
		if (health == 0)
		{
			print ("levelfail");

			GameManager.instance.islevelFail = true;
		}
	}
	void shielDisabler()
	{
		isShieldEnabled = false;
	}
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "PZombie") {
			
			// The collided object carries colliderScript, whose enemy field points at the Enemy on
			// its parent.
			Enemy pup = collision.gameObject.GetComponent<colliderScript>().enemy;
			// Runs the zombie's own pickup reaction (PowerUpZombie stops and is destroyed after 5
			// s) before the bonus below is applied.
			pup.collectPower();
			if (pup.Ztype == ZombieType.HealthPZ) {
				print ("helathPowerUp");
				GameObject particle = Instantiate (Allparticles.instance.HealthPowerUpParticle, transform.position + new Vector3 (0, -0.5f, 0), Quaternion.identity);
				particle.transform.parent = this.transform;
				Destroy (particle,2);
				// Not capped at maxhealth.
				health += 50;
				print ("health"+health);
			}
			if (pup.Ztype == ZombieType.DiffusePZ) {
				print ("DiffusePZPowerUp");
				isDiffuseEnable = true;
			}
			if (pup.Ztype == ZombieType.NitroPZ) {
				print ("NitroPZ");
			}
			if (pup.Ztype == ZombieType.ShieldPZ) {
				print ("ShieldPZ");
				isShieldEnabled = true;
			}
			if (pup.Ztype == ZombieType.TimePZ) {
				print ("TimePZ");
				GameObject particle = Instantiate (Allparticles.instance.TimePowerUpParticle, transform.position + new Vector3 (0, -0.5f, 0), Quaternion.identity);
				particle.transform.parent = this.transform;
				Destroy (particle,2);
				GameManager.instance.time_to_complete += 60;
			}
			// Disabling the collider keeps the same pickup from applying a second time.
			collision.gameObject.GetComponent<Collider>().enabled = false;
			}
		if (collision.gameObject.tag == "EnemyZombie") {
			
			Enemy pup = collision.gameObject.GetComponent<colliderScript>().enemy;
			if (pup.Ztype == ZombieType.BlasterZ) {
				print ("BlasterZ");
				// Without diffuse, contact sets health to 0 and Update raises the level fail; with
				// diffuse, the zombie takes a hit instead.
				if (isDiffuseEnable == false) {
					print ("levelfail");
					health = 0;
				} else {
					pup.HealthReduce ();
				}

			}
			if (pup.Ztype == ZombieType.FireZ) {
				print ("FireZ");
				if (isDiffuseEnable == false) {
					Instantiate (Allparticles.instance.hitfireParticle, collision.contacts[0].point, Quaternion.identity);
					print ("levelfail");
					health = 0;
				} else {
					pup.HealthReduce ();
				}

			}
			if (pup.Ztype == ZombieType.DeformZ) {
				print ("FireZ");
				if (isDiffuseEnable == false) {
					Instantiate (Allparticles.instance.hitfireParticle, collision.contacts[0].point, Quaternion.identity);
					print ("levelfail");
					health = 0;
				} else {
					pup.HealthReduce ();
					// Deform zombies use up the diffuse power on a protected hit, while blaster
					// and fire hits leave it on.
					isDiffuseEnable = false;
				}

			}
			if (pup.Ztype == ZombieType.NormalEnenmy) {
				// Pushes the zombie along the car's direction of travel plus 1.5 times the car's
				// right vector, scaled by 1200, so it is knocked forward and to the right.
				collision.gameObject.GetComponent<Rigidbody> ().AddForce ((RCC_CarControllerV3.instance.rigid.velocity.normalized + RCC_CarControllerV3.instance.transform.right * (1.5f)) * 1200, ForceMode.Force);
				// isdead keeps a zombie that is already dying from taking more hits.
				if (!pup.isdead) {
					pup.HealthReduce ();
					print ("healthreduce" + isDiffuseEnable);
				}
			}
			if (pup.Ztype == ZombieType.RunnerZ) 
			{
				print ("NormalEnenmy");
				if (!pup.isdead) {
					pup.HealthReduce ();
					print ("healthreduce" + isDiffuseEnable);
				}
			}
		}
	}
}
