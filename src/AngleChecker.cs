using UnityEngine;

/// <summary>
/// currentAngle is the angle in degrees between the character's forward and the flat direction to
/// its target goal.
/// </summary>
public class AngleChecker : MonoBehaviour {
	public Transform target;
	public float currentAngle;

	void Update(){
		Vector3 toTarget = target.position - transform.position;
		Vector3 forward = transform.forward;
		toTarget.y = 0;
		forward.y = 0;
		currentAngle = Vector3.Angle(forward,toTarget);
	}
}
