/*
 * Steers the computer player by moving rangePoint each frame. It heads toward the human player
 * while they hold the ball, toward a free ball, and along a two-step random route while it carries
 * the ball itself. It also sets the navigation speed by difficulty and records the distances that
 * IaController reads.
 */
using UnityEngine;

public class IaMovementSetter : Movement {
	[Header("Distances")]
	public float playerDistance;
	public float soccerGoalDistance;
	[HideInInspector]
	public Transform soccerGoal;
	[HideInInspector]
	public AngleChecker angleChecker;
	private Vector3 planEnd = Vector3.zero;
	private Vector3 planTarget = Vector3.zero;
	private bool targetReached;
	

	public void Awake(){
		// The goal it attacks is found by the scene object name GoalA.
		soccerGoal = GameObject.Find("GoalA").transform;
		angleChecker = character.GetComponent<AngleChecker>();
    }

	public override void Start(){
		base.Start();
		// Speeds are easy 7.5, normal 9 and hard 10.5.
		Invoke("ApplySpeedBonus",0.5f);
    }

	private void ApplySpeedBonus(){
		switch (SetDifficult.difficulty){
            case SetDifficult.difficulties.easy:
				character.GetComponent<CharacterNavigation>().speed = 7.5f;
                break;
            case SetDifficult.difficulties.normal:
				character.GetComponent<CharacterNavigation>().speed = 9;
                break;
            case SetDifficult.difficulties.hard:
				character.GetComponent<CharacterNavigation>().speed = 10.5f;
                break;
        }
    }

	// Update is called once per frame
	public override void Update () {
		if(GameManager.endGame) return;
		
		base.Update();
		CheckDistances();

		if(stop){
			rangePoint.localPosition = Vector3.zero;
			return;
        }

		if(BaseController.p1Instance.isAttacking || BaseController.p1Instance.isStunned || BaseController.p2Instance.isAttacking || BaseController.p2Instance.isStunned) return;

		if(BallController.instance.currentState == BallController.states.player2){
			ForgePlan();
			CheckPlan();
			rangePoint.position = !targetReached ? planTarget : planEnd;	
        }

        if(BallController.instance.currentState == BallController.states.player1){
			ResetPlan();
			rangePoint.position = BaseController.p1Instance.transform.position;
        }

        if(BallController.instance.currentState == BallController.states.neutral){
			ResetPlan();
			rangePoint.position = BallController.instance.transform.position;
        }
    }

	private void ForgePlan(){
		// A zero planTarget marks that there is no plan, so a route is drawn once per possession
		// and kept until ResetPlan.
		if(planTarget != Vector3.zero) return;

		// First comes a waypoint with x in -8 to -2 and z in -8 to 8, then an end point at x -11.5
		// with z in -3 to 3.
		planTarget = new Vector3(Random.Range(-8f,-2f),0,Random.Range(-8f,8f));
		planEnd = new Vector3(-11.5f,0,Random.Range(-3f,3f));
		targetReached = false;
    }

	private void CheckPlan(){
		if(targetReached) return;

		// Once within 0.5 units of the waypoint, the route switches to planEnd for good.
		targetReached = Vector3.Distance(transform.position,planTarget) <= 0.5f;
    }

	private void ResetPlan(){
		planEnd = Vector3.zero;
		planTarget = Vector3.zero;
		targetReached = false;
    }

	private void CheckDistances(){
		playerDistance = Vector3.Distance(BaseController.p1Instance.transform.position,BaseController.p2Instance.transform.position);
		soccerGoalDistance = Vector3.Distance(BaseController.p2Instance.transform.position,soccerGoal.position);
    }
}
