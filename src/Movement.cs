/*
 * Base mover: point follows the character every frame, and a sphere collider on this object is
 * sized to range and kept from colliding with the character's own CharacterController.
 */
using UnityEngine;

public class Movement : MonoBehaviour {
	[Header("Setup")]
	public Transform character;
	public Transform point;
	public Transform rangePoint;
	public float range = 1.5f;
	public bool stop;

	protected SphereCollider col;

	public virtual void Start(){
		col = GetComponent<SphereCollider>();
		if(col == null)
			return;

		col.radius = range;
		Physics.IgnoreCollision(character.GetComponent<CharacterController>(),col);
    }

	public virtual void Update () {
		point.position = character.position;
    }
}
