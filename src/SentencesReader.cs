/*
 * Loads a pipe-separated phrase table from Resources and looks up phrases by line and language
 * column. Start loads the file, records the highest language column from the header, sets
 * dictLoaded and raises OnLoadDictionary. The chosen language lives in PlayerPrefs under
 * LanguageSelected, and Translation reads it when no language is passed. The Tests fields let the
 * Inspector trigger one lookup or one language change through Update.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.IO;

public class SentencesReader : MonoBehaviour
{
	public delegate void EventHandler();
	public static event EventHandler OnLoadDictionary;
	
	public static SentencesReader instance;

	[Header("Tests")]
	public bool testModifyLanguage = false;
	public bool testDictionary = false;
	public int idPhrase;
	public int idLanguage;
	
	private List<string> wordList;
	private string[] wordListArray;
	private TextAsset textAsset;
	private string category;

	public bool dictLoaded = false;
	
	private int maxLanguageIndex = 0;
	
	void Awake(){
		instance = this;
	}
	
	private static void NotifyLoadDictionary()
	{
		if (OnLoadDictionary != null) OnLoadDictionary();
	}

	void Start(){	
		DontDestroyOnLoad(gameObject);
		LoadDictionary();
	}
	
	/// <summary>
	/// Each test flag runs once and then resets itself, so ticking it in the Inspector acts like a
	/// button.
	/// </summary>
	void Update(){
		if(testDictionary){
			Debug.Log("Translation: " + instance.Translation(idPhrase, idLanguage));
			testDictionary = false;
		}
	
		if(testModifyLanguage){
			ChangeDefaultLanguage(idLanguage);
			testModifyLanguage = false;
		}
	}
	
	private void LoadDictionary(){
		
		textAsset = Resources.Load("Languages/GameMessages", typeof(TextAsset)) as TextAsset;
		// Empty lines are dropped, so phrase ids count only non-empty lines, and "\r\n" endings
		// leave no gaps.
		wordListArray = textAsset.text.Split(new char[] {'\r', '\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		wordList = wordListArray.ToList();
		
		Debug.Log("File is loaded");
		
		// wordList[0] is the header, and languages start at column 1. The header
		// "ID|English|Spanish" therefore gives maxLanguageIndex 2.
		string[] languages = wordList[0].Split(new char[] {'|'}, System.StringSplitOptions.RemoveEmptyEntries);
		maxLanguageIndex = languages.Length - 1;


		dictLoaded = true;

		// Send notification 
		NotifyLoadDictionary();
	}
	
	public void ChangeDefaultLanguage(int _idLang){
		if(!dictLoaded){
			Debug.Log("No es posible cambiar el idioma. Diccionario no cargado.");
			return;
		}

		// Revisa que el idioma a cambiar sea un idioma con traduccion valido //
		if(_idLang < 1 || _idLang > maxLanguageIndex){
			Debug.Log("El archivo de traducciones no contiene el idioma de indice " + _idLang);
			return;
		}
		
		// idLanguage receives the previous selection. Both branches of the conditional store the
		// value of _idLang.
		idLanguage = PlayerPrefs.GetInt("LanguageSelected", 1);
		PlayerPrefs.SetInt("LanguageSelected", idLanguage == _idLang ? idLanguage : _idLang);
	}
	
	public string Translation(int idPhrase, int _idLanguage = -1){
		string oldPhrase;
		string[] phraseList = new string[0];
		string newPhrase = string.Empty;
		int language = 0;

		if(_idLanguage != -1){
			language = _idLanguage;
		}else{
			language = PlayerPrefs.GetInt("LanguageSelected", 1);
		}
		
		// An id past the table leaves phraseList empty, so it reads "Unknown".
		if(idPhrase < wordList.Count){
			oldPhrase = wordList[idPhrase];
			oldPhrase = oldPhrase.Replace("#NL#", "\n");
			// A blank translation keeps its column, so the later languages stay in place.
			phraseList = oldPhrase.Split(new char[] {'|'});
		}
		
		// For the line "3|Play|Jugar", language 2 gives "Jugar" and language 3 gives "Unknown".
		if(language >= phraseList.Length){
			newPhrase = "Unknown";
		}else{
			newPhrase = phraseList[language];
		}
		
		return newPhrase;
	}
}
