/*
 * Any collision resets the ball first, then adds ten points.
 */
using UnityEngine;

public class GateCollider : MonoBehaviour {

	public void OnCollisionEnter(Collision collisionInfo)
	{
		Game.GetInstance().resetBall();
        Game.GetInstance ().AddScore ();
	}
}
