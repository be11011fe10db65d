/*
 * Pushes the ball away when it first hits this keeper part. The root goalKeeper's HasBlocked flag
 * stops later contacts from pushing it again until that flag is cleared.
 */
using UnityEngine;

public class keeperCollision : MonoBehaviour {

	goalKeeper gk;
	// Use this for initialization
	void Start () {
		gk = transform.root.GetComponent<goalKeeper>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnCollisionEnter(Collision ball)
	{
		if (gk.HasBlocked) return;

		if (ball.gameObject.tag != "ball") return;
		
		
		Vector3 baseVector = ball.collider.ClosestPointOnBounds(transform.position);
		// The push grows with the distance from this part's position to the nearest point on the
		// ball's bounds. For example, a distance of 0.5 gives a force of 20 and a radius of 10.
		float power= Vector3.Distance(baseVector,transform.position);
		
		Vector3 expPos = new Vector3(transform.position.x,transform.position.y,transform.position.z);
		ball.rigidbody.AddExplosionForce(power * 40f ,expPos,power * 20f);
		gk.showCrossBlocked(ball.transform.position);
		gk.HasBlocked = true;
		
	}
}
