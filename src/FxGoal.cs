/*
 * Plays celebration effects on GameManager's goal and end-game events. A goal shows confetti plus
 * fxA for a player 2 goal or fxB for a player 1 goal, all hidden after time seconds. The end of a
 * game keeps the confetti only when player 1 wins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FxGoal : MonoBehaviour {
	public static FxGoal instance;
	public GameObject fxA;
	public GameObject fxB;
	public GameObject confeti;
	public float time = 1.5f;

    void Awake () {
		instance = this;
    }

    void OnEnable(){
		GameManager.OnGoal += ShowFx;
		GameManager.OnEndGame += EndGame;
    }

    void OnDisable(){
		GameManager.OnGoal -= ShowFx;
		GameManager.OnEndGame -= EndGame;
    }

    private void ShowFx(int player){
		confeti.SetActive(true);
		fxA.SetActive(player == 2);
		fxB.SetActive(player == 1);
		StartCoroutine(WaitToHide());
    }

	private IEnumerator WaitToHide(){
		yield return new WaitForSeconds(time);
		fxA.SetActive(false);
		fxB.SetActive(false);
		confeti.SetActive(false);
    }

	private void EndGame(int player){
		confeti.SetActive(player == 1);
	}
}
