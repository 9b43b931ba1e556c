// Stand-ins for the store plug-ins the scripts call, each doing plain work on this machine:
// Unity Ads (UnityEngine.Advertisements), Unity IAP's product data (UnityEngine.Purchasing),
// Unity's social-platform types, EasyMobile (InAppPurchasing billing, GameServices sign-in,
// Notifications), GameAnalytics, A* Pathfinding (AIPath, Seeker), Control Freak 2 (CF2Input) and
// the Status Indicators component. Every call they answer is logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.Purchasing;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	/// <summary>
	/// An ad service: Initialize marks it initialized, it is ready from then on while the device is
	/// online (no ad loads offline), and Show plays at once and reports Finished, or Skipped when a
	/// test's own call has the player close it early.
	/// </summary>
	public static class Advertisement
	{
		public static string gameId { get { return "1000000"; } }
		public static bool isInitialized { get; private set; }
		static bool skipNext;

		/// <summary>
		/// Stand-in only, for tests: the player closes the next ad before its end.
		/// </summary>
		public static void LetTestSkip() { skipNext = true; }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Debug.Log("Ads: initialized " + gameId);
		}

		public static bool IsReady() { return IsReady("video"); }
		public static bool IsReady(string placementId) { return isInitialized && Application.internetReachability != NetworkReachability.NotReachable; }

		public static void Show() { Show("video", null); }

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Ads: shown " + placementId);
			ShowResult result = skipNext ? ShowResult.Skipped : ShowResult.Finished;
			skipNext = false;
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}

		public static class Banner
		{
			public static void Show() { Debug.Log("Ads: banner shown"); }
			public static void Hide() { Debug.Log("Ads: banner hidden"); }
		}

		internal static void Reset() { isInitialized = false; skipNext = false; }
	}
}

namespace UnityEngine.Purchasing
{
	public class ProductMetadata
	{
		public string localizedPriceString;
	}
}

namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope { Today, Week, AllTime }
	public enum UserScope { Global, FriendsOnly }

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface IScore
	{
		string userID { get; }
		long value { get; }
	}
}

namespace EasyMobile
{
	public class IAPProduct
	{
		public string Name { get; set; }
		public string Id { get; set; }
		public string Price { get; set; }
		/// <summary>
		/// "NonConsumable" products stay owned and come back on restore.
		/// </summary>
		public string Type { get; set; }
	}

	/// <summary>
	/// Billing stand-in: products come from Resources/IAPProducts.json. A purchase answers unpaid
	/// (PurchaseFailed) unless a test's own call to LetTestPay let that product be paid once.
	/// </summary>
	public static class InAppPurchasing
	{
		static IAPProduct[] products;
		static readonly HashSet<string> payable = new HashSet<string>();
		static readonly HashSet<string> owned = new HashSet<string>();

		public static event Action<IAPProduct> PurchaseCompleted;
		public static event Action<IAPProduct> PurchaseFailed;

		/// <summary>
		/// Stand-in only, for tests: the next purchase of this product is paid.
		/// </summary>
		public static void LetTestPay(string productName) { payable.Add(productName); }

		internal static void Reset() { payable.Clear(); owned.Clear(); }

		public static bool IsInitialized() { return GetAllIAPProducts().Length > 0; }

		public static IAPProduct[] GetAllIAPProducts()
		{
			if (products == null)
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", "IAPProducts.json");
				products = File.Exists(file) ? JsonSerializer.Deserialize<IAPProduct[]>(File.ReadAllText(file)) : new IAPProduct[0];
			}
			return products;
		}

		static IAPProduct Find(string productName) { return GetAllIAPProducts().FirstOrDefault(p => p.Name == productName); }

		public static ProductMetadata GetProductLocalizedData(string productName)
		{
			IAPProduct p = Find(productName);
			return p == null ? null : new ProductMetadata { localizedPriceString = p.Price };
		}

		public static void Purchase(string productName)
		{
			IAPProduct p = Find(productName);
			if (p == null) return;
			bool paid = payable.Remove(productName);
			Debug.Log("Store: purchase " + productName + (paid ? " paid" : " not paid"));
			if (paid)
			{
				if (p.Type == "NonConsumable") owned.Add(productName);
				if (PurchaseCompleted != null) PurchaseCompleted(p);
			}
			else if (PurchaseFailed != null) PurchaseFailed(p);
		}

		/// <summary>
		/// Gives back only the non-consumable products that were paid.
		/// </summary>
		public static void RestorePurchases()
		{
			Debug.Log("Store: restore " + owned.Count + " products");
			foreach (string name in owned.ToArray())
				if (PurchaseCompleted != null) PurchaseCompleted(Find(name));
		}
	}

	/// <summary>
	/// Sign-in stand-in: ManagedInit signs in a local user; achievements and scores live in memory
	/// and are logged.
	/// </summary>
	public static class GameServices
	{
		class User : IUserProfile
		{
			public string userName { get; set; }
			public string id { get; set; }
		}

		class Score : IScore
		{
			public string userID { get; set; }
			public long value { get; set; }
		}

		static readonly Dictionary<string, List<Score>> boards = new Dictionary<string, List<Score>>();
		static readonly Dictionary<string, IUserProfile> users = new Dictionary<string, IUserProfile>();
		static readonly List<string> achievements = new List<string>();
		static bool initialized;

		public static event Action UserLoginSucceeded;
		public static event Action UserLoginFailed;

		public static IUserProfile LocalUser { get; private set; }

		internal static void Reset()
		{
			boards.Clear();
			users.Clear();
			achievements.Clear();
			initialized = false;
			LocalUser = null;
		}

		public static bool IsInitialized() { return initialized; }

		public static void ManagedInit()
		{
			initialized = true;
			LocalUser = users["local-player"] = new User { userName = "Player", id = "local-player" };
			Debug.Log("GameServices: signed in " + LocalUser.userName);
			if (UserLoginSucceeded != null) UserLoginSucceeded();
		}

		public static void SignOut()
		{
			initialized = false;
			LocalUser = null;
			Debug.Log("GameServices: signed out");
		}

		public static void ShowAchievementsUI() { Debug.Log("GameServices: achievements UI"); }
		public static void ShowLeaderboardUI() { Debug.Log("GameServices: leaderboards UI"); }
		public static void ShowLeaderboardUI(string leaderboardName) { Debug.Log("GameServices: leaderboard UI " + leaderboardName); }
		public static void ShowLeaderboardUI(string leaderboardName, TimeScope timeScope) { Debug.Log("GameServices: leaderboard UI " + leaderboardName + " " + timeScope); }

		public static void UnlockAchievement(string achievementName)
		{
			if (!achievements.Contains(achievementName)) achievements.Add(achievementName);
			Debug.Log("GameServices: achievement " + achievementName);
		}

		public static void ReportAchievementProgress(string achievementName, double progress)
		{
			Debug.Log("GameServices: achievement " + achievementName + " " + progress);
		}

		/// <summary>
		/// One score per user and board: the local user's latest.
		/// </summary>
		public static void ReportScore(long score, string leaderboardName)
		{
			if (LocalUser != null) Report(LocalUser.id, score, leaderboardName);
		}

		static void Report(string userId, long score, string leaderboardName)
		{
			List<Score> board;
			if (!boards.TryGetValue(leaderboardName, out board)) boards[leaderboardName] = board = new List<Score>();
			board.RemoveAll(s => s.userID == userId);
			board.Add(new Score { userID = userId, value = score });
			Debug.Log("GameServices: score " + score + " on " + leaderboardName);
		}

		/// <summary>
		/// The scores reported so far, best first, from the one-based rank fromRank on.
		/// </summary>
		public static void LoadScores(string leaderboardName, int fromRank, int scoreCount, TimeScope timeScope, UserScope userScope, Action<string, IScore[]> callback)
		{
			List<Score> board;
			IScore[] scores = boards.TryGetValue(leaderboardName, out board)
				? board.OrderByDescending(s => s.value).Skip(Math.Max(0, fromRank - 1)).Take(scoreCount).ToArray<IScore>()
				: new IScore[0];
			callback(leaderboardName, scores);
		}

		public static void LoadUsers(string[] userIds, Action<IUserProfile[]> callback)
		{
			callback(userIds.Where(users.ContainsKey).Select(id => users[id]).ToArray());
		}
	}

	public class NotificationContent
	{
		public string title;
		public string body;
	}

	/// <summary>
	/// Local notifications: scheduling returns a new id that stays pending until cancelled, also
	/// across restarts of the game, as the device keeps them.
	/// </summary>
	public static class Notifications
	{
		static readonly Dictionary<string, NotificationContent> pending = new Dictionary<string, NotificationContent>();
		static int lastId;

		public static string ScheduleLocalNotification(DateTime fireDate, NotificationContent content)
		{
			string id = "notification-" + (++lastId);
			pending[id] = content;
			Debug.Log("Notifications: scheduled " + id + " at " + fireDate.ToString("u") + ": " + content.title);
			return id;
		}

		public static void CancelPendingLocalNotification(string id)
		{
			if (pending.Remove(id)) Debug.Log("Notifications: cancelled " + id);
		}

		public static void CancelAllPendingLocalNotifications()
		{
			pending.Clear();
			Debug.Log("Notifications: cancelled all");
		}
	}
}

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Undefined, Start, Complete, Fail }
	public enum GAResourceFlowType { Undefined, Source, Sink }

	/// <summary>
	/// Analytics stand-in: each event is logged as one line.
	/// </summary>
	public static class GameAnalytics
	{
		public static void Initialize() { Debug.Log("GameAnalytics: initialized"); }
		public static void NewDesignEvent(string eventName) { Debug.Log("GameAnalytics: design " + eventName); }
		public static void NewDesignEvent(string eventName, float eventValue) { Debug.Log("GameAnalytics: design " + eventName + " " + eventValue); }
		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02) { Debug.Log("GameAnalytics: progression " + status + " " + progression01 + ":" + progression02); }
		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03) { Debug.Log("GameAnalytics: progression " + status + " " + progression01 + ":" + progression02 + ":" + progression03); }
		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score) { Debug.Log("GameAnalytics: progression " + status + " " + progression01 + ":" + progression02 + ":" + progression03 + " " + score); }
		public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType) { Debug.Log("GameAnalytics: business " + currency + " " + amount + " " + itemType + ":" + itemId + " " + cartType); }
		public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId) { Debug.Log("GameAnalytics: resource " + flowType + " " + currency + " " + amount + " " + itemType + ":" + itemId); }
	}
}

namespace Pathfinding
{
	public class Seeker : MonoBehaviour { }

	/// <summary>
	/// Walks its transform straight to target at speed, turned the way it goes; calls
	/// OnTargetReached once on arrival.
	/// </summary>
	public class AIPath : MonoBehaviour
	{
		public Transform target;
		public float speed = 3;
		public float endReachedDistance = 0.2f;
		public Vector3 velocity;
		protected Transform tr;
		bool reached;

		protected virtual void Awake() { tr = transform; }

		protected virtual void Start() { tr = transform; }

		protected virtual void Update()
		{
			Vector3 d = target.position - tr.position;
			d.y = 0;
			float distance = d.magnitude;
			if (distance <= endReachedDistance)
			{
				velocity = Vector3.zero;
				if (!reached) OnTargetReached();
				reached = true;
				return;
			}
			reached = false;
			Vector3 dir = d / distance;
			tr.position += dir * Math.Min(speed * Time.deltaTime, distance);
			tr.rotation = Quaternion.LookRotation(dir, Vector3.up);
			velocity = dir * speed;
		}

		public virtual void OnTargetReached() { }
	}
}

namespace ControlFreak2
{
	/// <summary>
	/// Reads the same state as UnityEngine.Input.
	/// </summary>
	public static class CF2Input
	{
		public static float GetAxis(string axisName) { return Input.GetAxis(axisName); }
		public static bool GetKeyDown(KeyCode key) { return Input.GetKeyDown(key); }
		public static bool GetKeyUp(KeyCode key) { return Input.GetKeyUp(key); }
	}
}

namespace Werewolf.StatusIndicators.Components
{
	public class StatusIndicator : MonoBehaviour
	{
		public float Progress { get; set; }
	}
}
