using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Answers a roulette spin: picks a prize of the current try, shows it, and moves on to the next
/// try, which is stored. The last try repeats.
/// </summary>
public class RouletteTriesManager : MonoBehaviour {

	/// <summary>
	/// The prizes of each try; the first spin always wins something.
	/// </summary>
	static readonly List<List<int>> tries = new List<List<int>>(){
		new List<int>(){ 200, 300, 500, 750, 1000, 1500 },
		new List<int>(){ 0, 100, 200, 300, 500, 1000 },
		new List<int>(){ 0, 0, 50, 100, 200, 500 }
	};

	static int currentTry {
		get { return SerializationManager.ReadFileInt("rouletteTry", 0); }
		set { SerializationManager.SaveFile("rouletteTry", value); }
	}

	void OnEnable(){
		EventManager.OnRouletteStarts += Spin;
	}

	void OnDisable(){
		EventManager.OnRouletteStarts -= Spin;
	}

	void Spin(){
		int tryIndex = currentTry;
		int rewardIndex = Random.Range(0,tries[tryIndex].Count);

		if(tryIndex < tries.Count - 1)
			currentTry = tryIndex + 1;

		EventManager.CallRouletteShowPrize(tryIndex,rewardIndex);
		EventManager.CallRouletteEnds();
	}

	public static int GetRewardByIndexes(int tryIndex, int rewardIndex){
		return tries[tryIndex][rewardIndex];
	}
}
