// Stand-in for RCC_CarControllerV3 of the paid Realistic Car Controller vehicle asset, not its code:
// the car's Rigidbody, its speed in km/h, and DeformtEST, which has no meshes to dent here and logs the hit.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public static RCC_CarControllerV3 instance;
	public Rigidbody rigid;
	public float speed;
	void Awake ()
	{
		instance = this;
		rigid = GetComponent<Rigidbody> ();
	}
	void Update ()
	{
		speed = rigid.velocity.magnitude * 3.6f;
	}
	public void DeformtEST (Vector3 point, Transform hitter)
	{
		Debug.Log ("DeformtEST " + point + " by " + hitter.gameObject.name);
	}
}
