using UnityEngine;

public class PowerUpCollision : MonoBehaviour {
	public GameObject parent;
	public PowerUpZombie Pz;
	void Start () {
		// Pz is null unless parent carries a PowerUpZombie component.
		Pz = parent.GetComponent<PowerUpZombie> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
