/*
 * Moves a Rigidbody from the keyboard. Every frame, A or D adds a velocity change of moveSpeed
 * sideways, and W or S adds one forward or back; A beats D and W beats S. Because this runs per
 * frame, the speed gained grows with frame rate.
 */
using UnityEngine;

public class BouncingBall : MonoBehaviour
{
	Rigidbody rb;

	public float jumpPower = 1f;
	public float moveSpeed = 1f;

	void Start()
	{
		rb = GetComponent<Rigidbody>();
	}

	void Update()
	{
		if (Input.GetKey(KeyCode.A))
			rb.AddForce(Vector3.left * moveSpeed, ForceMode.VelocityChange);
		else
		if (Input.GetKey(KeyCode.D))
			rb.AddForce(Vector3.right * moveSpeed, ForceMode.VelocityChange);

		if (Input.GetKey(KeyCode.W))
			rb.AddForce(Vector3.forward * moveSpeed, ForceMode.VelocityChange);
		else
		if (Input.GetKey(KeyCode.S))
			rb.AddForce(Vector3.back * moveSpeed, ForceMode.VelocityChange);
	}


}
