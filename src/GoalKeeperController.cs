/*
 * Goalkeeper mover that stays on its starting x line and slides along z to follow the ball,
 * clearing the ball on contact.
 */
using UnityEngine;

public class GoalKeeperController : Movement{
	public int playerTeam;
	[Header("Distances")]
	public float playerDistance;
	public float ballDistance;
	private float xPos;
	public float radius = 3;


	private void Awake(){
		xPos = transform.position.x;
    }

	public override void Update () {
		base.Update();
		CheckDistances();

		if(stop){
			rangePoint.localPosition = Vector3.zero;
			return;
        }

		point.LookAt(new Vector3(BallController.instance.transform.position.x,0,BallController.instance.transform.position.z),Vector3.up);
		point.eulerAngles = new Vector3(0,point.eulerAngles.y,0);
		
		// Tracks only a free or opposing ball within 15 units, with z clamped: a ball at z 7 with
		// radius 3 puts the keeper at z 3.
		if(ballDistance <= 15 && (int)BallController.instance.currentState != playerTeam){
			float z = Mathf.Clamp(BallController.instance.transform.position.z,-radius,radius);
			rangePoint.position = new Vector3(xPos,0,z);	
        }
	}

	private void CheckDistances(){
		playerDistance = playerTeam == 1 ? Vector3.Distance(transform.position,BaseController.p2Instance.transform.position) : Vector3.Distance(transform.position,BaseController.p1Instance.transform.position);		
		ballDistance = Vector3.Distance(transform.position,BallController.instance.transform.position);
    }

	public void OnTriggerEnter(Collider other){
		if(other.CompareTag("Ball")){
			// Aims at the x mirrored across the origin at height 5: a keeper at x 12, y 0 shoots
			// along (-24, 5, 0) with power 26.
			Vector3 dir = new Vector3(transform.position.x*-1,5,transform.position.z) - transform.position;
			BallController.instance.Shot(dir,GameManager.maxPower*0.65f);
        }
    }
}
