/*
 * A power-up zombie that wanders on a NavMesh, choosing a new random reference point whenever it
 * gets within 2 units of its destination. collectPower halts the agent, sets animator state 2 and
 * destroys the object after 5 seconds. PlayerController calls it on pickup, and Update calls it
 * every frame while powerUpCollectd is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
public class PowerUpZombie : Enemy {
	
	public Transform[] refPoints;
	Transform Goal;
	NavMeshAgent agent;
	Animator PZombieAnim;
	public bool isfollowpath;
	public bool powerUpCollectd;
	void Start () {
		isfollowpath = true;
		Goal=refPoints[0];
		agent = GetComponent<NavMeshAgent> ();
		PZombieAnim=GetComponent<Animator>();
		}
	
	// Update is called once per frame
	void Update () {
		if (powerUpCollectd) {
			print ("playerDied");
			collectPower ();
		}
		if(agent.remainingDistance<2 && isfollowpath)
		{
			Goal=refPoints[Random.Range(0,refPoints.Length)];
			agent.destination = Goal.position;
		}
}
	public override void collectPower(){
		agent.speed = 0;
		PZombieAnim.SetInteger ("Anim", 2);
		Destroy (this.gameObject,5f);
	}
}
