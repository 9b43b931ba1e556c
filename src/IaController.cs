/*
 * Decision logic for the computer player, run each frame unless the match is over or either player
 * is attacking or stunned. With the ball, it shoots when close and when the angle check passes,
 * and otherwise turns to face the goal. Without the ball, it attacks by chance when near, with
 * odds that rise with SetDifficult.
 */
using UnityEngine;

public class IaController : BaseController{
	private IaMovementSetter iaMov;

	public override void Awake(){
		base.Awake();
		player = 2;
		p2Instance = this;
		// The Movement on this object must be an IaMovementSetter.
		iaMov = (IaMovementSetter)mov;
    }

	public override void Start(){
		base.Start();
    }

	public override void Update () {
		if(GameManager.endGame) return;

		base.Update();

		if(p1Instance.isAttacking || p1Instance.isStunned || p2Instance.isAttacking || p2Instance.isStunned) return;

		if(BallController.instance.currentState == BallController.states.player2){
			// Shoots within 16 units of the goal when currentAngle is at most 30.
			if(iaMov.soccerGoalDistance <= 16 && iaMov.angleChecker.currentAngle <= 30){
				float power = GameManager.minPower*1.25f;
				if(SetDifficult.difficulty == SetDifficult.difficulties.easy){
					// Power ranges are easy 18.75 to 40, normal 27 to 40 and hard 33.75 to 40; any
					// other difficulty keeps 18.75.
					power = Random.Range(GameManager.minPower*1.25f,GameManager.maxPower);
                }
				else if(SetDifficult.difficulty == SetDifficult.difficulties.normal){
					power = Random.Range(GameManager.minPower*1.8f,GameManager.maxPower);
                }
				else if(SetDifficult.difficulty == SetDifficult.difficulties.hard){
					power = Random.Range(GameManager.minPower*2.25f,GameManager.maxPower);
                }
				DoShot(power);
            }
            else if(iaMov.soccerGoalDistance <= 16){
				iaMov.character.LookAt(iaMov.soccerGoal,Vector3.up);
            }
        }
		else if(BallController.instance.currentState == BallController.states.player1){
			if(iaMov.playerDistance <= 3){
				// The roll happens every frame, so these per-frame odds of 1, 10 or 50 percent add
				// up over time.
				float rand = Random.Range(0f,100f);
				if(SetDifficult.difficulty == SetDifficult.difficulties.easy){
					if(rand <= 1){
						 DoAttack();
					}
                }
				else if(SetDifficult.difficulty == SetDifficult.difficulties.normal){
					if(rand <= 10){
						 DoAttack();
					}
                }
				else if(SetDifficult.difficulty == SetDifficult.difficulties.hard){
					if(rand <= 50){
						 DoAttack();
					}
                }
            }
        }
        else if(BallController.instance.currentState == BallController.states.neutral){
			if(iaMov.playerDistance <= 2){
				float rand = Random.Range(0f,100f);
				if(SetDifficult.difficulty == SetDifficult.difficulties.easy){
					if(rand <= 0.5){
						DoAttack();
					}
                }
				else if(SetDifficult.difficulty == SetDifficult.difficulties.normal){
					if(rand <= 5){
						DoAttack();
					}
                }
				else if(SetDifficult.difficulty == SetDifficult.difficulties.hard){
					if(rand <= 25){
						DoAttack();
					}
                }
            }
        }
    }
}
