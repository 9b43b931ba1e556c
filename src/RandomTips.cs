using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RandomTips : MonoBehaviour {
	
	public List<int> tipsIds;

	Text label;
	public float time = 0.75F;

	void Awake () {
		label = GetComponent<Text> ();
	}

	void OnEnable () {
		Init();
	}

	void OnDisable () {
		StopAllCoroutines();
	}

	void Init () {

		// ShuffleList empties the list it is given, so the result must be assigned back.
		tipsIds = ShuffleList(tipsIds);
		StartCoroutine(ShowRandomTip());
	}

	IEnumerator ShowRandomTip () {

		// Each tip shows once per enable. The last tip stays until the panel is re-enabled.
		foreach (int id in tipsIds) {
			label.text = SentencesReader.instance.Translation (id);
			yield return new WaitForSeconds (time);
		}

		yield return new WaitForEndOfFrame ();
	}

    /// <summary>
    /// Draws random elements out one by one, so the input list ends up empty. An empty input
    /// returns an empty list.
    /// </summary>
    List<T> ShuffleList<T>(List<T> inputList){
        List<T> randomList = new List<T>();
        int randomIndex = Random.Range(0,inputList.Count);
        while (inputList.Count > 0){ //looping through and shuffling the inputed list
 
            randomIndex = Random.Range(0,inputList.Count); //picking an item from the input list
            randomList.Add(inputList[randomIndex]); //adds the random items to the new output
            inputList.RemoveAt(randomIndex);    //remove the the random item from the original list
        }
        return randomList; //output has now been created and populated
    }
}
