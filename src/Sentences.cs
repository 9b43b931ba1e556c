/*
 * Fills this object's Text, GUIText or TextMesh, checked in that order, with phrase idPhrase once
 * SentencesReader exists and has loaded. The text is set only once, so a later language change
 * does not update it. Setting work to false skips it entirely.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Sentences : MonoBehaviour {

	public int idPhrase;
	public bool work = true;

	void Awake () {
		if(!work) return;
		StartCoroutine(WaitForSentencesReader());
	}

	IEnumerator WaitForSentencesReader(){		
		// Polls once per frame, first for the instance and then for its loaded flag.
		while(SentencesReader.instance == null){
			yield return new WaitForEndOfFrame();
		}

		while(!SentencesReader.instance.dictLoaded){
			yield return new WaitForEndOfFrame();
		}
		
		LoadPhrase();
	}

	void LoadPhrase(){
		if(GetComponent<Text>() != null){
			GetComponent<Text>().text = SentencesReader.instance.Translation(idPhrase);
		}
		else if(GetComponent<GUIText>() != null){
			GetComponent<GUIText>().text = SentencesReader.instance.Translation(idPhrase);			
		}
		else if(GetComponent<TextMesh>() != null){
			GetComponent<TextMesh>().text = SentencesReader.instance.Translation(idPhrase);
		}
	}
}
