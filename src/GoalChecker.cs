/*
 * A goal trigger that credits the opposite side; the shared static isGoal lets only one entry
 * count until GameManager clears it.
 */
using UnityEngine;

public class GoalChecker : MonoBehaviour {
	public static bool isGoal;
	public int player = 1;

	private void OnTriggerEnter(Collider other) {
		if(!other.CompareTag("Ball") || isGoal)
			return;
		
		isGoal = true;
		
		if(player == 1){
			GameManager.p2Goals ++;
        }

		if(player == 2){
			GameManager.p1Goals ++;
        }
    }
}
