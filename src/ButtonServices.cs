/*
 * Click handlers for UI buttons that call GameServicesManager. They log in or out depending on the
 * connection state, open the achievement and leaderboard views, and open the developer's store
 * page while reporting an achievement.
 */
using UnityEngine;

public class ButtonServices : MonoBehaviour {

	public GameObject achievementsButtton;
	public GameObject leaderboardsButton;

	public void ButtonLogInOut(){
		if(!GameServicesManager.isConnected){
			GameServicesManager.instance.Login();
		}else{
			GameServicesManager.instance.Logout();
		}
	}

	public void ButtonShowAchievements(){
		GameServicesManager.instance.ShowAchievements();
	}

	public void ButtonShowLeaderboards(){
		GameServicesManager.instance.ShowLeaderboards();
	}

	public void ButtonMoreGames(){
		Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
		GameServicesManager.instance.ReportAchievement("Kraken");
	}

	/// <summary>
	/// Checked every frame, so both buttons show or hide as soon as the service's initialized state
	/// changes.
	/// </summary>
	void Update(){
		achievementsButtton.SetActive(GameServicesManager.instance.IsInitialized());
		leaderboardsButton.SetActive(GameServicesManager.instance.IsInitialized());
	}

}
