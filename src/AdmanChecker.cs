/*
 * Sends the game back to scene 0 whenever no Adman instance exists yet.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdmanChecker : MonoBehaviour {

	void Awake(){
		CheckAdmanInstance();
	}

	void CheckAdmanInstance(){
		if(Adman.instance != null){
			return;
		}else{
			SceneManager.LoadScene(0);
		}
	}

}
