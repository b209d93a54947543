using UnityEngine;

/// <summary>
/// Follows the target from behind at a height and distance, easing towards that point each frame
/// and looking at the target.
/// </summary>
public class SmoothFollow : MonoBehaviour {

	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public float damping = 3f;

	void LateUpdate () {
		if (target == null)
			return;
		Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
		transform.LookAt(target);
	}

	public void SetTarget(Transform newTarget)
	{
		target = newTarget;
	}

	public void SetHeight(float newHeight, float newDistance)
	{
		height = newHeight;
		distance = newDistance;
	}
}
