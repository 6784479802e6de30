/*
 * Passes trigger contact from a child collider to the Enemy on parent. Any collider entering sets
 * Attcking and leaving clears it; ZombieMovement.checkAttack reads that flag. PlayerController
 * reaches the zombie through the enemy field.
 */
using UnityEngine;

public class colliderScript : MonoBehaviour {
	public GameObject parent;
	public Enemy enemy;
	void Start () {
		enemy = parent.GetComponent<Enemy> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider other)
	{
		print ("tigr");
		enemy.Attcking = true;
	}
	void OnTriggerExit(Collider other)
	{
		print ("tigr");
		enemy.Attcking = false;
	}
}
