/*
 * Shared player logic for holding, shooting and fighting over one ball. Subclasses set player to 1
 * or 2 and fill the static p1Instance and p2Instance slots that every method uses to reach the
 * opponent. Ownership means this player equals BallController's state cast to an int. Attack,
 * stun, recovery and reset steps are chained with Invoke by method name, so renaming those target
 * methods silently breaks the chains.
 */
using UnityEngine;
using ControlFreak2;

public class BaseController : MonoBehaviour {
    public static PlayerController p1Instance;
	public static IaController p2Instance;
	public int player;
	public Transform ballPoint;
	protected Movement mov;
	public bool canAttack;
	public bool isStunned;
	public bool isAttacking;
	public bool wallCollision;
	protected AnimController anim;
	protected SoundController sound;
	public bool canCaptureBall = true;
	public LayerMask layermaskWall;
	private RaycastHit hit;
	public float playerDistance;
	public GameObject hitFx;

	public virtual void Awake(){
		mov = GetComponent<Movement>();
		anim = GetComponent<AnimController>();
		sound = GetComponent<SoundController>();
	}

	public virtual void OnEnable(){
		GameManager.OnGoal += Goal;
		GameManager.OnEndGame += Goal;
    }

    public virtual void OnDisable(){
		GameManager.OnGoal -= Goal;
		GameManager.OnEndGame -= Goal;
    }

    public virtual void Start(){
		// Puts the carried ball at the edge of the movement range; mov is set in Awake, which runs
		// first.
		ballPoint.localPosition = new Vector3(ballPoint.localPosition.x,ballPoint.localPosition.y,mov.range);
		ReposPlayer();
    }

	public virtual void Update(){
		playerDistance = Vector3.Distance(p1Instance.transform.position,p2Instance.transform.position);
		// With the default range of 1.5, this allows attacks within 4.5 units.
		canAttack =  playerDistance <= mov.range+3;
	}

	public void FixedUpdate(){
		if((int)BallController.instance.currentState != player)
			return;

		Vector3 origin = new Vector3(mov.character.position.x,2,mov.character.position.z);
		Vector3 dest = new Vector3(ballPoint.position.x,2,ballPoint.position.z);

		Ray ray = new Ray(origin,dest-origin);
		// Probes 3 units at height 2 from the character toward the ball point, against wall layers
		// only; DoShot reads both wallCollision and hit.
		wallCollision = Physics.Raycast(ray, out hit, 3, layermaskWall);
		Debug.DrawRay(origin, dest-origin, Color.red);
		Debug.DrawRay(hit.point, hit.normal-hit.point, Color.green);
	}

	protected void DoAttack(){
		if(!canAttack) return;
		if((player == 1 && p2Instance.isStunned)||(player == 2 && p1Instance.isStunned)) return;
		// A pending attack on either side blocks a new one until DoStun clears isAttacking 0.2
		// seconds later.
		if(p1Instance.isAttacking || p2Instance.isAttacking) return;

		anim.SetAttack();
		Invoke("DoStun",0.2f);
		isAttacking = true;
		
    }

	protected void DoStun(){
		isAttacking = false;
		// Checked again because the opponent may have moved out of reach during the wind-up.
		if(!canAttack) return;

		if(player == 1){
			p2Instance.ReceiveStun();
        }
		else if(player == 2){
			p1Instance.ReceiveStun();
        }

		InstanceFx();
		sound.PlayAttack();
    }

	public void ReceiveStun(){
		if(isStunned)
			return;

		anim.SetDead();
		canCaptureBall = false;
		mov.stop = true;
		isStunned = true;

		// A stunned holder drops the ball: it is shot toward the ball point with power 5.
		if(player == (int)BallController.instance.currentState){
			Vector3 holderPosition = player == 1 ? p1Instance.transform.position : p2Instance.transform.position;
			Vector3 dir = new Vector3(ballPoint.position.x,0.25f,ballPoint.position.z) - holderPosition;
			BallController.instance.Shot(dir,5);
        }

		SetCollider(false);
		// Recovery is this delay plus 0.4 seconds in GetUp, e.g. 0.75 + 0.4 = 1.15 seconds before
		// ContinueMove frees the player.
		Invoke("GetUp", player == 2 && StatRewardSetter.getAttack ? 0.5f : 0.75f);
    }

	protected void GetUp(){
		anim.SetGetUp();
		Invoke("ContinueMove",0.4f);
		

    }

	protected void ContinueMove(){
		mov.stop = false;
		canCaptureBall = true;
		isStunned = false;
    }

	protected void DoShot(float power){
		if(player != (int)BallController.instance.currentState)
			return;

		// Stops the triggers from grabbing the outgoing ball back for 0.1 seconds.
		DisableCapture();
		if(wallCollision){
			BallController.instance.transform.position = new Vector3(transform.position.x,BallController.instance.transform.position.y,transform.position.z);
        }
		Vector3 dir = !wallCollision ? new Vector3(ballPoint.position.x,0.25f,ballPoint.position.z) - transform.position : hit.normal-hit.point;
		BallController.instance.Shot(dir,power);
		// The threshold is 40 * 0.875 = 35.
		if(power >= GameManager.maxPower*0.875f){
			sound.PlaySuperShot();
        }
        else{
			sound.PlayShot();
		}
		SetCollider(false);
    }

	protected void DisableCapture(){
		canCaptureBall = false;
		Invoke("EnableCapture",0.1f);
    }

	protected void EnableCapture(){
		canCaptureBall = true;
    }

	public void CaptureBall(){
		BallController.instance.ChangeState((BallController.states)player);
		BallController.instance.transform.parent = ballPoint;
		BallController.instance.transform.localPosition = Vector3.zero;
		// Widens the character collider and shifts it forward while carrying; SetCollider(false)
		// restores it after a shot or a stun.
		SetCollider(true);
    }

	public void OnTriggerEnter(Collider other){
		if(other.CompareTag("Ball") && canCaptureBall){
			CaptureBall();
        }
    }

	/// <summary>
	/// Picks up a ball that is already inside the trigger when capture is re-enabled, since
	/// OnTriggerEnter will not fire again.
	/// </summary>
	public void OnTriggerStay(Collider other){
		if(other.CompareTag("Ball") && canCaptureBall){
			CaptureBall();
        }
    }

	private void SetCollider(bool ball){
		if(ball){
			CharacterController col = mov.character.GetComponent<CharacterController>();
			if(col != null){
				col.radius = 1.5f;
				col.center = new Vector3(0,1.5f,0.5f);
			}
        }
        else{
			CharacterController col = mov.character.GetComponent<CharacterController>();
			if(col != null){
				col.radius = 0.8f;
				col.center = new Vector3(0,1.5f,0);
            }    
        }
    }

	private void InstanceFx(){
		if(hitFx == null) return;

		Vector3 pos = Vector3.zero;

		if (player == 1){
			pos = new Vector3(p2Instance.transform.position.x,1,p2Instance.transform.position.z);
        }
        else if(player == 2){
			pos = new Vector3(p1Instance.transform.position.x,1,p1Instance.transform.position.z);
		}

		Instantiate(hitFx,pos,Quaternion.identity);
	}
    
    /// <summary>
    /// Bound to both OnGoal and OnEndGame, so p is the scorer or the winner; 0 comes from a draw
    /// and plays victory for both players.
    /// </summary>
    private void Goal(int p){
		canCaptureBall = false;
		mov.stop = true;
		isStunned = true;
		// Releases a carried ball with power 15 * 0.35 = 5.25; DoShot returns at once for the
		// player who does not have the ball.
		DoShot(GameManager.minPower*0.35f);
		if(p == player || p == 0){
			anim.SetVictory();
        }
        else{
			anim.SetDefeat();
		}
		
		Invoke("LookCam",0.25f);
    }

	private void LookCam(){
		anim.animParents.parent.LookAt(Camera.main.transform.position,transform.up);
    }

	/// <summary>
	/// Runs at Start and from GameManager.Restart; the freeze that Goal sets lasts until OpenVars
	/// runs 1.5 seconds later.
	/// </summary>
	public void ReposPlayer(){
		transform.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
		mov.character.localPosition = Vector3.zero;
		mov.character.eulerAngles = new Vector3(0,180,0);
		anim.SetIdle();
		Invoke("LookOpponent",0.25f);
		Invoke("OpenVars",1.5f);
    }

	private void LookOpponent(){
		if(player == 1)
			anim.animParents.parent.LookAt(p2Instance.transform.position,transform.up);
        else if(player == 2)
			anim.animParents.parent.LookAt(p1Instance.transform.position,transform.up);
    }

	private void OpenVars(){
		canCaptureBall = true;
		mov.stop = false;
		isStunned = false;
	}
}
