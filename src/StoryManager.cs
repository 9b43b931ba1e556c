/*
 * Shows one-time story panels by id after a half-second delay. Each Story saves whether it was
 * shown through SerializationManager under a key built from its id, and it skips the panel once
 * that flag is set. A pending id in idToShow is shown when this component is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class StoryManager : MonoBehaviour {

	public static string idToShow = string.Empty;
	public static StoryManager instance;

	[System.Serializable]
	public class Story {
		public string id;
		public GameObject panel;
		public Text labelText;

        public int translationId;

		bool showed {
			get {
				return SerializationManager.ReadFileBool("Story_"+id);
			}
			set {
				SerializationManager.SaveFile("Story_"+id,value);
			}
		}

		public void Show () {

			if(showed)return;


			panel.SetActive(true);

			if(labelText != null){
				PlayAnim();
			}

			showed = true;
		}

		void PlayAnim () {
            // A positive translationId wins; otherwise the label needs a Sentences component that
            // supplies the phrase id.
            if(translationId > 0){
                labelText.text = SentencesReader.instance.Translation(translationId);
            } else {
                labelText.text = SentencesReader.instance.Translation(labelText.GetComponent<Sentences>().idPhrase);
            }
            labelText.gameObject.SetActive(true);
		}
	}

	public List<Story> stories;


	public void ShowStory(string id){
		StartCoroutine(WaitToShow(id));
	}

	IEnumerator WaitToShow (string id) {
		yield return new WaitForSeconds (0.5F);
		Show(id);
	}

	void Show (string id) {
		foreach (Story s in stories) {
			if(s.id == id){
				s.Show();
				break;
			}
		}

		// Contains is a substring test, so the pending id is cleared whenever it contains the id
		// just shown.
		if(idToShow.Contains(id)){
			idToShow = string.Empty;
		}
	}

	// Use this for initialization
	void Awake () {
		instance = this;
	}

	void OnEnable () {
		if(idToShow != string.Empty){
			ShowStory(idToShow);
		}
	}

	void OnDisable () {
		idToShow = string.Empty;
	}
}
