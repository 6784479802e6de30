/*
 * The common zombie. It patrols the children of pathparent on a NavMesh and chases the nearer of
 * two TargetPoint objects once one is within 10 units. While its trigger reports contact, it
 * drains the player's health. A car hit through HealthReduce knocks it down, disables its collider
 * and costs health based on the selected car, and Rebirth stands it up 3 seconds later. Start
 * launches the navigation coroutine (every second) and checkAttack (every half second), which run
 * alongside Update's patrol and death checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
public class ZombieMovement : Enemy {

	public Transform[] refPoints;
	Transform Goal;
	NavMeshAgent agent;
	Animator PZombieAnim;
	public bool isfollowpath;
	Transform Player;
	GameObject[] targetpoints;
	public GameObject health;
	public Transform pathparent;
	float InitSpeed;
	/// <summary>
	/// Set while knocked down, so further hits before Rebirth cause no damage.
	/// </summary>
	bool isinComa;
	void Start () {

		// Patrol points are rebuilt from pathparent's children in order; an empty parent leaves
		// refPoints empty and refPoints[0] throws.
		refPoints = new Transform[pathparent.childCount];
		for (int i = 0; i < pathparent.childCount; i++) {
			refPoints [i] = pathparent.GetChild (i);
		}
		isfollowpath = true;
		Goal=refPoints[0];
		agent = GetComponent<NavMeshAgent> ();
		PZombieAnim = GetComponent<Animator> ();

		targetpoints = GameObject.FindGameObjectsWithTag ("TargetPoint");
		Player = targetpoints [Random.Range(0,targetpoints.Length)].transform;
		StartCoroutine (checkAttack ());
		StartCoroutine (navigation ());
		InitSpeed = agent.speed;
		// Uses the same multiplier as RunnerZombie: ×1 to ×4 for DiffLevel 0 to 3, and ×5 for any
		// other value.
		if (PlayerPrefs.GetInt ("DiffLevel") == 0) {
			maxHealth = maxHealth;
		}
		else	if (PlayerPrefs.GetInt ("DiffLevel") == 1) {
			maxHealth = maxHealth *2;
		}
		else	if (PlayerPrefs.GetInt ("DiffLevel") == 2) {
			maxHealth = maxHealth *3;
		}
		else	if (PlayerPrefs.GetInt ("DiffLevel") == 3) {
			maxHealth = maxHealth *4;
		}
		else {
			maxHealth = maxHealth *5;
		}
		healthValue = maxHealth;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (healthValue <= 0 && !isdead ) {
			print ("playerDied");
			EnemyDead ();
	
		}
		if(agent.remainingDistance<2 && isfollowpath)
		{
			Goal=refPoints[Random.Range(0,refPoints.Length)];
			agent.destination = Goal.position;
		}
		// Under 10 units it chases, over 20 it resumes patrol toward a fresh random point, and in
		// between it keeps the current mode.
		if (Vector3.Distance (this.transform.position, Player.transform.position) < 10) {
			isfollowpath = false;
		} else if (Vector3.Distance (this.transform.position, Player.transform.position) > 20) {
			if (!isfollowpath) {
				isfollowpath = true;
				Goal = refPoints [Random.Range (0, refPoints.Length)];
			}
		}
	}
	IEnumerator navigation()
	{
		while (true) {
			
			if (!isfollowpath) {
				// Compares only the first two TargetPoint objects, so at least two must exist.
				if (Vector3.Distance (transform.position, targetpoints [0].transform.position) > Vector3.Distance (transform.position, targetpoints [1].transform.position)) {
					Player = targetpoints [1].transform;
				} else {
					Player = targetpoints [0].transform;
				}
				agent.destination = Player.position;
			}
			yield return new WaitForSeconds (1);
		}
	}
	public void AttackAnim(){
	}
	public void EnemyDead()
	{

		isdead = true;
		GameManager.instance.TargetCompleted++;
		// A first play of the level pays 200 per kill, and a replay pays 50.
		if (!GameManager.instance.levelAlreadyPlayed) {
			GameManager.instance.Coins += 200;

		} else {
			GameManager.instance.Coins += 50;

		}
		agent.speed = 0;
		PZombieAnim.SetInteger ("Anim",2);
		print ("dead annim played");
		Destroy (this.gameObject,5f);
	}
	public override void HealthReduce()
	{
		print ("collision");
		agent.speed = 0;
		PZombieAnim.SetInteger ("Anim",2);
		// The collider stays off while the zombie is down, so the car passes through it; Rebirth
		// turns it back on.
		GetComponent<Collider> ().enabled = false;
		print ("collider"+GetComponent<Collider> ().enabled);
		// Damage needs car speed over 10 and no knock-down in progress. It equals the selected car
		// number, plus 1 when the car is upgraded and the power is on: car 2 takes health 10 to 8,
		// or to 7 with power.
		if (healthValue > 0 && RCC_CarControllerV3.instance.speed > 10 && !isinComa) {
			isinComa = true;
			if (healthValue > PlayerPrefs.GetInt ("SelectedCar")) {
				if (!(PlayerController.instance.isUpgraded)) {
					print ("health reducing");
					healthValue = healthValue - (PlayerPrefs.GetInt ("SelectedCar"));

				} else if (GameManager.instance.isPowerEnable) {
					healthValue = healthValue - (PlayerPrefs.GetInt ("SelectedCar") + 1);

				} else {
					healthValue = healthValue - (PlayerPrefs.GetInt ("SelectedCar") );
				
				}
			} else {
				// A hit that would leave health at or below 0 sets exactly 0, so Update's death
				// check fires.
				healthValue = 0;
			}
			health.transform.localScale = new Vector3 (healthValue / maxHealth, 1, 1);
		}
		if (healthValue > 0) {
			// A zombie with health left gets up after 3 s, even when the car was too slow for this
			// hit to do damage.
			Invoke ("Rebirth", 3f);
		}

	}
	public void Rebirth()
	{
		GetComponent<Collider> ().enabled = true;
		isinComa = false;
		PZombieAnim.SetInteger ("Anim",0);
		// Restarts at speed 2 and clears Attcking; colliderScript sets it again only on a new
		// trigger enter.
		agent.speed = 2;
		Attcking = false;
	}
	IEnumerator checkAttack()
	{
		while (true) {
			if (!isdead) {
				if (Attcking) {
					// Looks at the Player-tagged object with y flattened, so the zombie turns only
					// around its vertical axis.
					Vector3 movedir = GameObject.FindGameObjectWithTag ("Player").transform.position;
					movedir.y = transform.position.y;
					transform.LookAt (movedir);
				
					// Switches to attack state 1 unless it is already attacking, is down (state
					// 2), or the level has ended.
					if (PZombieAnim.GetInteger ("Anim") != 1 && !GameManager.instance.islevelFail && !GameManager.instance.islevelCompleted && PZombieAnim.GetInteger ("Anim") != 2) {
						PZombieAnim.SetInteger ("Anim", 1);
					}
					// Removes 1 health per tick, so 2 per second for each attacking zombie. This
					// happens only while the car is nearly stopped (speed under 5), unshielded and
					// no popup is showing.
					if (PlayerController.instance.health > 0 && RCC_CarControllerV3.instance.speed < 5 && !PlayerController.instance.isShieldEnabled && !GameManager.instance.popUpEnabled) {
						print ("NormalCollided");
						PlayerController.instance.health--;
					}
				} else {
					if (PZombieAnim.GetInteger ("Anim") != 0 && PZombieAnim.GetInteger ("Anim") != 2) {
						PZombieAnim.SetInteger ("Anim", 0);
					}
				}
			}
			yield return new WaitForSeconds (0.5f);
		}
	}
}
