using UnityEngine;

/// <summary>
/// The car's speed limit and the Rigidbody settings that the missions change and put back.
/// </summary>
public class CarPhysics : MonoBehaviour
{
	public float maxSpeed = 180f;

	private float drag;

	private void Awake()
	{
		drag = GetComponent<Rigidbody>().drag;
	}

	public float GetMaxspeed()
	{
		return maxSpeed;
	}

	public void SetMaxspeed(float speed)
	{
		maxSpeed = speed;
	}

	// Puts back the car's own drag, which a dialog lowers, and stops the car.
	public void ResetPhysics()
	{
		Rigidbody body = GetComponent<Rigidbody>();
		body.drag = drag;
		body.velocity = Vector3.zero;
		body.angularVelocity = Vector3.zero;
	}
}
