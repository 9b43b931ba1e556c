/*
 * Holds the fixed table that maps product codes to store ids and coin rewards. Lookups scan this
 * table in order and return the first match or null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public static class PurchaseIds{

	public enum codes{
		no_ads,
		gold1,
		gold2,
		gold3,
		gold4,
		extra,
		full
	}

	public class ProductInfo{
		public codes code;

		public string id = string.Empty;
		public int coins = 0;
		public int hardCoins = 0;

		public ProductInfo(codes _code, string _id, int _coins, int _hardCoins ){
			code = _code;
			id = _id;
			coins = _coins;
			hardCoins = _hardCoins;
		}
	}

	/// <summary>
	/// The codes extra and full have no entry here, so GetProductByCode returns null for them.
	/// </summary>
	public readonly static List<ProductInfo> ids = new List<ProductInfo> {
		new ProductInfo (codes.no_ads, "no_ads", 0, 0 ),
		new ProductInfo (codes.gold1, "gold1", 800, 0 ),
		new ProductInfo (codes.gold2, "gold2", 1500, 0 ),
		new ProductInfo (codes.gold3, "gold3", 5000, 0 ),
		new ProductInfo (codes.gold4, "gold4", 7500, 0 )
	};

	public static ProductInfo GetProductById( string idFind ){
		ProductInfo _pid = null;

		foreach (ProductInfo pid in ids) {
			// Substring match: searching "gold" returns the gold1 entry, the first whose id
			// contains it.
			if (pid.id.Contains (idFind)) {
				_pid = pid;
				break;
			}
		}

		return _pid;
	}

	public static ProductInfo GetProductByCode( codes codeFind ){
		ProductInfo _pid = null;

		foreach (ProductInfo pid in ids) {
			if (pid.code == codeFind) {
				_pid = pid;
				break;
			}
		}

		return _pid;
	}

	public static bool CheckIfIdExists( string idFind ){
		bool exists = false;

		foreach (ProductInfo pid in ids) {
			if (pid.id.Contains (idFind)) {
				exists = true;
				break;
			}
		}

		return exists;
	}
}
