using UnityEngine;

/// <summary>
/// Drives the character's Animator. animParents is the animated model; its parent is the transform
/// that turns to face the opponent or the camera.
/// </summary>
public class AnimController : MonoBehaviour {
	public Transform animParents;

	private Animator anim {
		get { return animParents.GetComponent<Animator>(); }
	}

	public void SetSpeed(float speed){
		anim.SetFloat("Speed",speed);
	}

	public void SetAttack(){
		anim.SetTrigger("Attack");
	}

	public void SetDead(){
		anim.SetTrigger("Dead");
	}

	public void SetGetUp(){
		anim.SetTrigger("GetUp");
	}

	public void SetVictory(){
		anim.SetTrigger("Victory");
	}

	public void SetDefeat(){
		anim.SetTrigger("Defeat");
	}

	public void SetIdle(){
		anim.SetTrigger("Idle");
	}
}
