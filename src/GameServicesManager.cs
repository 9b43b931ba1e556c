/*
 * Wraps the game services library behind one instance that survives scene loads, and tracks login
 * state in the static isConnected. The login success and failure events set that flag. Each show,
 * report and submit call does nothing unless the library is initialized and the player is
 * connected. Startup follows one of two paths, chosen by Adman.instance.loadNextScene. Either
 * login is tried after two seconds, or this class waits for Adman to finish initializing and then
 * logs in and loads the next scene itself.
 */
using UnityEngine;
using EasyMobile;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class GameServicesManager : MonoBehaviour {

	public static GameServicesManager instance;

	public List<string> achievementsIds = new List<string> ();
	public List<string> leaderboardsIds = new List<string> ();

	/// <summary>
	/// Static, so every caller shares the last login result; the login events and Logout change it.
	/// </summary>
	public static bool isConnected = false;

	/// <summary>
	/// Guards LoadNext so the scene is loaded once, whether the login result or the five-second
	/// timer arrives first.
	/// </summary>
	bool nextLoaded = false;

	void OnEnable(){
		GameServices.UserLoginSucceeded += OnPlayerConnected;
		GameServices.UserLoginFailed += OnPlayerDisconnected;

		Adman.OnEndInitialize += EndInitializeAdman;
	}

	void OnDisable(){
		GameServices.UserLoginSucceeded -= OnPlayerConnected;
		GameServices.UserLoginFailed -= OnPlayerDisconnected;

		Adman.OnEndInitialize -= EndInitializeAdman;
	}
		

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this.gameObject);

		if (Adman.instance.loadNextScene) {
			Invoke ("AutoLogin", 2f);
		}
	}

	/// <summary>
	/// Only when Adman does not load the scene itself: log in, and fall back to loading after five
	/// seconds if no login result arrives.
	/// </summary>
	void EndInitializeAdman(){
		if (Adman.instance.loadNextScene)
			return;

		AutoLogin ();
		Invoke ("LoadNext", 5f);
	}

	void AutoLogin(){
		// The key defaults to 1, so a first run logs in; only an explicit Logout stores 0 and
		// stops automatic login.
		if (PlayerPrefs.GetInt ("GSLogin", 1) == 1)
			Login ();
	}

	void LoadNext(){
		if (nextLoaded)
			return;

		nextLoaded = true;
		Adman.instance.LoadNextScene ();
	}
		
	public bool IsInitialized(){
		return GameServices.IsInitialized ();
	}
		
	void OnPlayerConnected()
	{
		UnityEngine.Debug.Log ("Player Connected");
		isConnected = true;

		// In the "Initialize" scene, any login result, success or failure, moves on to the next
		// scene right away.
		if (SceneManager.GetActiveScene ().name != "Initialize" || Adman.instance.loadNextScene)
			return;

		LoadNext ();
	}

	void OnPlayerDisconnected()
	{
		UnityEngine.Debug.Log ("Player Disconnected");
		isConnected = false;

		if (SceneManager.GetActiveScene ().name != "Initialize" || Adman.instance.loadNextScene)
			return;

		LoadNext ();
	}

	public void Login(){
		GameServices.ManagedInit ();
		PlayerPrefs.SetInt ("GSLogin", 1);
	}

	public void Logout(){
		if (GameServices.IsInitialized () && isConnected)
			GameServices.SignOut ();
		isConnected = false;
		PlayerPrefs.SetInt ("GSLogin", 0);
	}
		
	public void ShowAchievements(){
		if (GameServices.IsInitialized () && isConnected)
			GameServices.ShowAchievementsUI ();
	}

	public void ReportAchievement(string id ){
		if (GameServices.IsInitialized () && isConnected) {
			GameServices.UnlockAchievement (id);
		}
	}

	public void ReportAchievement(string id, float percentage ){
		if (GameServices.IsInitialized () && isConnected) {
			GameServices.ReportAchievementProgress (id, percentage);
		}
	}

	public void ReportAchievementByStep(string id, int step ){
		if (GameServices.IsInitialized () && isConnected) {
			GameServices.ReportAchievementProgress (id, step);
		}
	}

	public void ShowLeaderboards(){
		if (GameServices.IsInitialized() && isConnected)
			GameServices.ShowLeaderboardUI ();
	}

	public void ShowLeaderboards(string id){
		if (GameServices.IsInitialized() && isConnected)
			GameServices.ShowLeaderboardUI (id);
	}
	public void ShowLeaderboards(string id, TimeScope timeScope){
		if (GameServices.IsInitialized() && isConnected)
			GameServices.ShowLeaderboardUI (id, timeScope);
	}

	public void SubmitScore(string id, int score ){
		if (GameServices.IsInitialized () && isConnected) {
			GameServices.ReportScore (score, id);
		}
	}
}
