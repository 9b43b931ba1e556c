/*
 * Human player: the M button attacks when the ball is held by someone else, or charges a shot
 * while this player holds it, with power set by how long the button was held.
 */
using UnityEngine;

public class PlayerController : BaseController{	
	private InputController inp;
	public float pressTime;

	public override void Awake(){
		player = 1;
		p1Instance = this;
		inp = GetComponent<InputController>();
		base.Awake();
	}

	public override void Start(){
		base.Start();
    }

    public override void OnEnable(){
		base.OnEnable();
		inp.OnDownButton += ButtonDown;
		inp.OnUpButton += ButtonUp;
    }

    public override void OnDisable(){
		base.OnDisable();
		inp.OnDownButton -= ButtonDown;
		inp.OnUpButton -= ButtonUp;
    }

    public override void Update () {
		base.Update();
    }


	private void ButtonDown(){
		if(isStunned) return;

		if(player == (int)BallController.instance.currentState){
			pressTime = Time.time;
        }
        else{
			DoAttack();
		}
		
	}

	private void ButtonUp(){
		if(isStunned){
			pressTime = 0;
			return;	
        }

        // Power is seconds held times 75, clamped between 15 and 40: 0.3 s gives 22.5, 0.1 s gives
        // 15, and 0.54 s or more gives 40; with no charge started, power is 15.
        float power = pressTime > 0 ? Mathf.Clamp((Time.time - pressTime)*GameManager.timeFactorPower,GameManager.minPower,GameManager.maxPower) : GameManager.minPower;
		DoShot(StatRewardSetter.getShot && player == 1 ? GameManager.maxPower : power);
		pressTime = 0;
    }
}
