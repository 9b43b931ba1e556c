/*
 * Moves the character along paths using the A* Pathfinding AIPath, feeds its forward speed to the
 * animator, and spawns an effect where a path ends.
 */
using UnityEngine;
using Pathfinding;

[RequireComponent (typeof(Seeker))]
public class CharacterNavigation : AIPath {
	public AnimController anim;
	public GameObject endOfPathEffect;
	protected Vector3 lastTarget;
	public float sleepVelocity = 0.4f;
	public float animationSpeed = 0.2f;

	public void Start () {
		base.Start();
	}
	
	public override void OnTargetReached () {
		if (endOfPathEffect != null && Vector3.Distance (tr.position, lastTarget) > 1F) {
			Instantiate (endOfPathEffect, tr.position, tr.rotation);
			lastTarget = tr.position;
		}
	}
	
	protected override void Update () {

		// A target at its parent's origin means there is no destination, so pathing is skipped and
		// the animation idles.
		if(target.transform.localPosition == Vector3.zero){
			anim.SetSpeed(0);
			return;
		}

		base.Update ();
		
		Vector3 lv = tr.InverseTransformDirection (velocity);
		lv.y = 0;
		
		if(lv.sqrMagnitude <= sleepVelocity*sleepVelocity){
			anim.SetSpeed(0);
		}
		else{
			anim.SetSpeed(lv.z);
		}
	}
}
