/*
 * Copies the ControlFreak2 horizontal and vertical axes into AxisMovementSetter every frame.
 * Presses and releases of the M key become OnDownButton and OnUpButton events for the player.
 */
using UnityEngine;
using ControlFreak2;

public class InputController : MonoBehaviour {

    AxisMovementSetter mov;

	public delegate void EventHandler();

    public event EventHandler OnDownButton;

	private void NotifyDownButton(){
	if (OnDownButton != null){
            OnDownButton();
        }
    }

	public event EventHandler OnUpButton;

	private void NotifyUpButton(){
	if (OnUpButton != null){
            OnUpButton();
        }
    }

	void Awake () {
		mov = GetComponent<AxisMovementSetter>();	
	}

	// Update is called once per frame
	void Update () {
		mov.x = CF2Input.GetAxis("Horizontal");
    	mov.y = CF2Input.GetAxis("Vertical");

		if(CF2Input.GetKeyDown(KeyCode.M)){
			NotifyDownButton();
        }

		if(CF2Input.GetKeyUp(KeyCode.M)){
			NotifyUpButton();
        }

		
    }
}
