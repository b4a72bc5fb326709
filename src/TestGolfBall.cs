/*
 * A test ball that remembers its Awake position. It is woken before a velocity is set, and it can
 * be put back there at rest and asleep.
 */
using UnityEngine;

public class TestGolfBall : MonoBehaviour
{
	Vector3 v3StartPosition;

	void Awake()
	{
		v3StartPosition = transform.position;
	}

	public void SetVelocity(Vector3 velocity)
	{
		if (rigidbody.IsSleeping())
		{
			rigidbody.WakeUp();
		}
		rigidbody.velocity = velocity;
	}

	public void ResetToStart()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		transform.position = v3StartPosition;
		rigidbody.Sleep();
	}
}
