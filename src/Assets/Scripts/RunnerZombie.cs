/*
 * A zombie that patrols random reference points on a NavMesh. It switches to chasing the nearer of
 * two TargetPoint objects once one comes within 15 units, and returns to patrol beyond 30. Start
 * scales maxHealth by the saved difficulty. Car hits through HealthReduce lower health and
 * schedule Rebirth, and Update calls EnemyDead once health reaches 0, which pays coins, counts the
 * kill and destroys the object after 5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
public class RunnerZombie : Enemy {

	public Transform[] refPoints;
	Transform Goal;
	NavMeshAgent agent;
	Animator PZombieAnim;
	public bool isfollowpath;
	Transform Player;
	GameObject[] targetpoints;
	public GameObject health;
	void Start () {
		isfollowpath = true;
		Goal=refPoints[0];
		agent = GetComponent<NavMeshAgent> ();
		PZombieAnim = GetComponent<Animator> ();

		targetpoints = GameObject.FindGameObjectsWithTag ("TargetPoint");
		// The first target is random; navigation replaces it with the nearer of the first two once
		// chasing starts.
		Player = targetpoints [Random.Range(0,targetpoints.Length)].transform;
		StartCoroutine (navigation ());


		// DiffLevel 0 keeps maxHealth, 1 to 3 multiply it by 2 to 4, and any other value
		// multiplies it by 5; for example 4 at level 2 becomes 12.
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
		
		// !isdead makes EnemyDead run only once, even though health stays at 0.
		if (healthValue <= 0 && !isdead ) {
			print ("playerDied");
			EnemyDead ();
	
		}
		if(agent.remainingDistance<2 && isfollowpath)
		{
			Goal=refPoints[Random.Range(0,refPoints.Length)];
			agent.destination = Goal.position;
		}

		// Between 15 and 30 units the current mode is kept, so the zombie doesn't flip between
		// modes at a single boundary.
		if (Vector3.Distance (this.transform.position, Player.transform.position) < 15) {
			isfollowpath = false;
		} else if (Vector3.Distance (this.transform.position, Player.transform.position) > 30) {
			if (!isfollowpath) {
				isfollowpath = true;
				Goal = refPoints [Random.Range (0, refPoints.Length)];
			}
		}
		if (!isfollowpath) {
			Vector3 targetPoint;
			for (int i = 0; i < refPoints.Length - 1; i++) {
				if (i > 0) {
					if (Vector3.Distance (Player.transform.position, refPoints [i + 1].position) > Vector3.Distance (Player.transform.position, refPoints [i].position)) {
						targetPoint = refPoints [i + 1].position;
					}
				}
			}
		}
	}
	IEnumerator navigation()
	{
		while (true) {
			
			if (!isfollowpath) {
				// Only targetpoints[0] and [1] are compared, so the scene needs at least two
				// TargetPoint objects.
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
		agent.speed = 0;
		PZombieAnim.SetInteger ("Anim",2);
		print ("dead annim played");
		// A first play of the level pays 500 per kill, and a replay pays 100.
		if (!GameManager.instance.levelAlreadyPlayed) {
			GameManager.instance.Coins += 500;

		} else {
			GameManager.instance.Coins += 100;

		}
		GameManager.instance.TargetCompleted++;
		Destroy (this.gameObject,5f);
	}
	public override void HealthReduce()
	{
		print ("collision");
		agent.speed = 0;
		PZombieAnim.SetInteger ("Anim",2);
		// Damage lands only above car speed 10 and equals the saved car number: car 3 takes health
		// 10 to 7, and a hit that would reach 0 or below sets 0.
		if (healthValue > 0 && RCC_CarControllerV3.instance.speed > 10) {
			if (healthValue > PlayerPrefs.GetInt ("SelectedCar")) {
				healthValue = healthValue - (PlayerPrefs.GetInt ("SelectedCar"));
			} else {
				healthValue = 0;
			}
			// Shrinks the bar along x to the remaining fraction of maxHealth.
			health.transform.localScale = new Vector3 (healthValue / maxHealth, 1, 1);
		}
		if (healthValue > 0) {
			// Zombies with health left get up after 2 s; at 0, Update's death check takes over
			// instead.
			Invoke ("Rebirth", 2f);
		}

	}
	public void Rebirth()
	{
		PZombieAnim.SetInteger ("Anim",3);
		if (PZombieAnim.GetInteger ("Anim") == 3) {
			agent.speed = 6;
		}
	}
	IEnumerator checkAttack()
	{
		while (true) {
			yield return new WaitForSeconds (1);
		}
	}
}
