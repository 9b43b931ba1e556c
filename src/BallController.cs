using UnityEngine;

/// <summary>
/// The match ball: neutral while loose, or held by side 1 or 2, the values of BaseController.player.
/// A held ball is kinematic and rides on its holder's ballPoint.
/// </summary>
public class BallController : MonoBehaviour {
	public static BallController instance;

	public enum states{
		neutral,
		player1,
		player2
	}

	public states currentState;

	private Rigidbody rb;
	private Transform field;
	private Vector3 kickOffPosition;

	void Awake(){
		instance = this;
		rb = GetComponent<Rigidbody>();
		field = transform.parent;
		kickOffPosition = transform.position;
	}

	public void ChangeState(states state){
		currentState = state;
		rb.isKinematic = state != states.neutral;
		rb.velocity = Vector3.zero;
	}

	/// <summary>
	/// Leaves its holder and flies along direction at power units per second.
	/// </summary>
	public void Shot(Vector3 direction, float power){
		transform.parent = field;
		ChangeState(states.neutral);
		rb.velocity = direction.normalized*power;
	}

	/// <summary>
	/// Still and neutral at the kick-off spot.
	/// </summary>
	public void ReposBall(){
		transform.parent = field;
		ChangeState(states.neutral);
		transform.position = kickOffPosition;
	}

	/// <summary>
	/// The side that conceded gets the ball.
	/// </summary>
	public void ReposBall(int side){
		ReposBall();
		if(side == 1)
			BaseController.p1Instance.CaptureBall();
		else
			BaseController.p2Instance.CaptureBall();
	}
}
