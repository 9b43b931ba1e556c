using UnityEngine;

/// <summary>
/// The player's movement: x and y are the input axes, set by InputController, and rangePoint goes
/// that way at the movement range, so the navigation walks there.
/// </summary>
public class AxisMovementSetter : Movement {
	public float x;
	public float y;
	/// <summary>
	/// Speed factor of the Speed power boost.
	/// </summary>
	public float speedBoost = 1.3f;

	private CharacterNavigation nav;
	private float baseSpeed;

	public override void Start(){
		base.Start();
		nav = character.GetComponent<CharacterNavigation>();
		baseSpeed = nav.speed;
	}

	public override void Update () {
		base.Update();
		nav.speed = StatRewardSetter.getSpeed ? baseSpeed*speedBoost : baseSpeed;

		if(stop){
			rangePoint.localPosition = Vector3.zero;
			return;
		}

		Vector3 dir = new Vector3(x,0,y);
		if(dir.magnitude > 1)
			dir = dir.normalized;
		rangePoint.localPosition = dir*range;
	}
}
