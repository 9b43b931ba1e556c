/*
 * On every dictionary load, picks language 2 on Spanish or Catalan systems and defaultLanguage
 * otherwise, overwriting whatever selection was stored.
 */
using UnityEngine;

public class LanguageSetter : MonoBehaviour {

	public int defaultLanguage = 1;

	void OnEnable(){
		SentencesReader.OnLoadDictionary += SetLanguage;
	}

	void OnDisable(){
		SentencesReader.OnLoadDictionary -= SetLanguage;
	}

	void SetLanguage(){
		if(Application.systemLanguage == SystemLanguage.Spanish || Application.systemLanguage == SystemLanguage.Catalan){
			SentencesReader.instance.ChangeDefaultLanguage(2);
		}else{
			SentencesReader.instance.ChangeDefaultLanguage(defaultLanguage);
		}
	}
}
