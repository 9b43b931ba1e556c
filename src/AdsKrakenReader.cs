/*
 * Builds a ranked list of ad entries, each a value, a texture and a link, from a tab-separated
 * sheet, and caches every column in PlayerPrefs. Init requests the version cell first. A version
 * above the stored one starts a download of five columns; otherwise the cached columns are loaded.
 * Each column is walked one cell at a time, and every callback requests the next row until it
 * reaches an "end" cell. Setting each of the five read flags calls CheckRead, and only when all
 * five are set is the list built, sorted by value in descending order and announced through
 * OnRead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;

public class AdsKrakenReader : MonoBehaviour {

	/// <summary>
	/// Created in Init. GoSheets keeps the last sheet's text, and the version callback runs only
	/// after that text is cached, so the column cells reuse the download instead of fetching the
	/// sheet again.
	/// </summary>
	GoSheets go;

	public delegate void ReadEventHandler();
	public static event ReadEventHandler OnRead;

	/// <summary>
	/// Version last read from the sheet. The stored copy lives in PlayerPrefs under version_key.
	/// </summary>
	public int sheetVersion;

	List<string> androidValues;
	List<string> iosValues;
	List<string> textures;
	List<string> androidUrls;
	List<string> iosUrls;

	/// <summary>
	/// Backing fields for the read-flag properties below. Setting the flags through those
	/// properties is what makes each change reach CheckRead.
	/// </summary>
	bool readAndroidValuesR;
	bool readIosValuesR;
	bool readTexturesR;
	bool readAndroidUrlsR;
	bool readIosUrlsR;

	public List<AdKraken> krakenList;

	public static AdsKrakenReader instance;

	readonly string masterUrlSheet = "https://docs.google.com/spreadsheets/d/SHEET_ID/export?format=tsv&id=SHEET_ID&gid=0";

	readonly string version_key = "sheetVersion_adsKraken";
	readonly string androidValues_key = "androidValues";
	readonly string iosValues_key = "iosValues";
	readonly string textures_key = "texture";
	readonly string androidUrls_key = "androidUrls";
	readonly string iosUrls_key = "iosUrls";

	/// <summary>
	/// Positions are built as (row, column), as OnGetCell and GetData both do. The version sits in
	/// row 2, column 1, and each data column starts at row 2 in columns 3, 4, 8, 10 and 12.
	/// </summary>
	readonly AdmanReader.Position version_pos = new AdmanReader.Position(2, 1);
	readonly AdmanReader.Position androidValues_firstPos = new AdmanReader.Position(2, 3);
	readonly AdmanReader.Position iosValues_firstPos = new AdmanReader.Position(2, 4);
	readonly AdmanReader.Position textures_firstPos = new AdmanReader.Position(2, 8);
	readonly AdmanReader.Position androidUrls_firstPos = new AdmanReader.Position(2, 10);
	readonly AdmanReader.Position iosUrls_firstPos = new AdmanReader.Position(2, 12);

	/// <summary>
	/// Stored sheet version, 0 before any download. The setter also copies the value into
	/// sheetVersion.
	/// </summary>
	int version { 
		get { return PlayerPrefs.GetInt(version_key, 0); }
		set { PlayerPrefs.SetInt(version_key, value); sheetVersion = value; }
	}

	/// <summary>
	/// Each setter calls CheckRead, so whichever assignment completes the fifth column triggers the
	/// list build.
	/// </summary>
	bool readAndroidValues 	{ get { return readAndroidValuesR; } set { readAndroidValuesR = value; CheckRead(); } }
	bool readIosValues 		{ get { return readIosValuesR; } set { readIosValuesR = value; CheckRead(); } }
	bool readTextures 		{ get { return readTexturesR; } set { readTexturesR = value; CheckRead(); } }
	bool readAndroidUrls 	{ get { return readAndroidUrlsR; } set { readAndroidUrlsR = value; CheckRead(); } }
	bool readIosUrls 		{ get { return readIosUrlsR; } set { readIosUrlsR = value; CheckRead(); } }

	/// <summary>
	/// Runs after every flag change. LoadSavedData sets the flags one after another, so only its
	/// fifth assignment passes the check. The Max keeps the stored version from dropping: with 3
	/// stored and a sheet reading 0, it stays 3.
	/// </summary>
	void CheckRead(){
		if(readAndroidValues && readIosValues && readTextures && readAndroidUrls && readIosUrls){
			// A downloaded version is stored only once all five columns are cached.
			version = Math.Max(version, sheetVersion);
			SetKrakenList();
		}
	}

	void Awake(){
		instance = this;
	}

	void Start () {
		Init();
	}

	/// <summary>
	/// Public, so it can be run again. Each call adds another GoSheets component and starts over
	/// from the version cell.
	/// </summary>
	public void Init(){
		go = gameObject.AddComponent<GoSheets>();

		GetCell(version_pos);
	}

	void GetCell(AdmanReader.Position pos){
		go.GetCell(masterUrlSheet, pos.column, pos.row, OnGetCell);
	}

	/// <summary>
	/// Handles every cell request. The position is rebuilt from the row and column GoSheets passes
	/// back, so the version cell and all column cells share this one handler.
	/// </summary>
	void OnGetCell(string url, int column, int row, string value){
		AdmanReader.Position pos = new AdmanReader.Position (row, column);

		if(pos.IsEqual(version_pos)){
			// A non-numeric or empty version cell, such as the empty string GoSheets returns on
			// failure, reads as 0, so the cached columns are loaded.
			int newVersion;
			int.TryParse(value, out newVersion);

			// With 2 stored and 3 on the sheet, AdsKrakenManager.index is set to 0 and all columns
			// are downloaded. With 3 stored and 3 on the sheet, the cache is loaded.
			if(version < newVersion){
				sheetVersion = newVersion;
				AdsKrakenManager.index = 0;
				DownloadData();
			}else{
				sheetVersion = newVersion;
				LoadSavedData();
				return;
			}

		}else{
			GetData(pos, value);
		}

	}

	/// <summary>
	/// Starts all five column walks at once. Their callbacks interleave, and each column finishes
	/// on its own "end" cell.
	/// </summary>
	void DownloadData(){
		GetCell(androidValues_firstPos);
		GetCell(iosValues_firstPos);
		GetCell(textures_firstPos);
		GetCell(androidUrls_firstPos);
		GetCell(iosUrls_firstPos);
	}

	void LoadSavedData(){
		androidValues 	= LoadColumn(androidValues_key);	readAndroidValues 	= true;
		iosValues 		= LoadColumn(iosValues_key);		readIosValues 		= true;
		textures 		= LoadColumn(textures_key);			readTextures 		= true;
		androidUrls 	= LoadColumn(androidUrls_key);		readAndroidUrls 	= true;
		iosUrls 		= LoadColumn(iosUrls_key);			readIosUrls 		= true;
	}

	/// <summary>
	/// Reads key0, key1 and onward until it finds an "end" value or a missing key. For example,
	/// texture0 "a", texture1 "b" and texture2 "end" give [a, b]. With no texture0 key the result
	/// is an empty list, not null.
	/// </summary>
	List<string> LoadColumn(string listKey){
		int i = 0;
		string data = PlayerPrefs.GetString(listKey + i, "null");
		List<string> loadedList = new List<string>();

		while(data != "end" && PlayerPrefs.HasKey(listKey + i)){			
			loadedList.Add(data);

			i++;
			data = PlayerPrefs.GetString(listKey + i, "null");
		}

		return loadedList;
	}


	/// <summary>
	/// Each block matches one column at or below its first row. A value other than "end" is
	/// appended, stored under the key plus its zero-based offset n, and the next row is requested;
	/// for example, the textures cell at row 4 is stored as texture2. The "end" cell is stored as
	/// well, which is what lets LoadColumn stop, and it sets that column's read flag.
	/// </summary>
	void GetData(AdmanReader.Position pos, string value){
		// An empty cell lies past the sheet or failed to download: the walk stops there, its column
		// stays unread and the next start downloads again.
		if(value == string.Empty) return;

		if(pos.row >= androidValues_firstPos.row && pos.column == androidValues_firstPos.column){
			if(value != "end"){
				// The list is recreated only when it is null or empty, so the first downloaded
				// value replaces an empty list and every later value is appended.
				if(androidValues == null || androidValues.Count <= 0){
					androidValues = new List<string>();
				}

				androidValues.Add(value);

				int n = pos.row - androidValues_firstPos.row;
				PlayerPrefs.SetString( androidValues_key + n, value);

				GetCell(new AdmanReader.Position(pos.row + 1, pos.column));
			}else{
				readAndroidValues = true;

				int n = pos.row - androidValues_firstPos.row;
				PlayerPrefs.SetString(  androidValues_key + n, value);
			}
		}

		if(pos.row >= iosValues_firstPos.row && pos.column == iosValues_firstPos.column){
			if(value != "end"){
				if(iosValues == null || iosValues.Count <= 0){
					iosValues = new List<string>();
				}

				iosValues.Add(value);

				int n = pos.row - iosValues_firstPos.row;
				PlayerPrefs.SetString(  iosValues_key + n, value);

				GetCell(new AdmanReader.Position(pos.row + 1, pos.column));
			}else{
				readIosValues = true;

				int n = pos.row - androidValues_firstPos.row;
				PlayerPrefs.SetString(  iosValues_key + n, value);
			}
		}

		if(pos.row >= textures_firstPos.row && pos.column == textures_firstPos.column){
			if(value != "end"){
				if(textures == null || textures.Count <= 0){
					textures = new List<string>();
				}

				textures.Add(value);

				int n = pos.row - textures_firstPos.row;
				PlayerPrefs.SetString(  textures_key + n, value);

				GetCell(new AdmanReader.Position(pos.row + 1, pos.column));
			}else{
				readTextures = true;

				int n = pos.row - androidValues_firstPos.row;
				PlayerPrefs.SetString(  textures_key + n, value);
			}
		}

		if(pos.row >= androidUrls_firstPos.row && pos.column == androidUrls_firstPos.column){
			if(value != "end"){
				if(androidUrls == null || androidUrls.Count <= 0){
					androidUrls = new List<string>();
				}

				androidUrls.Add(value);

				int n = pos.row - androidUrls_firstPos.row;
				PlayerPrefs.SetString(  androidUrls_key + n, value);

				GetCell(new AdmanReader.Position(pos.row + 1, pos.column));
			}else{
				readAndroidUrls = true;

				int n = pos.row - androidValues_firstPos.row;
				PlayerPrefs.SetString(  androidUrls_key + n, value);
			}
		}

		if(pos.row >= iosUrls_firstPos.row && pos.column == iosUrls_firstPos.column){
			if(value != "end"){
				if(iosUrls == null || iosUrls.Count <= 0){
					iosUrls = new List<string>();
				}

				iosUrls.Add(value);

				int n = pos.row - iosUrls_firstPos.row;
				PlayerPrefs.SetString(  iosUrls_key + n, value);

				GetCell(new AdmanReader.Position(pos.row + 1, pos.column));
			}else{
				readIosUrls = true;

				int n = pos.row - androidValues_firstPos.row;
				PlayerPrefs.SetString(  iosUrls_key + n, value);
			}
		}
	}

	/// <summary>
	/// Loops over textures.Count and reads androidValues and androidUrls at the same index, so
	/// those two lists need at least as many entries as textures.
	/// </summary>
	void SetKrakenList(){
		krakenList = new List<AdKraken>();

		for(int i = 0; i < textures.Count; i++){
			AdKraken newElement = GetElement(i);

			// Entries are left out when GetElement returns null or when their URL contains this
			// app's own Application.identifier.
			if(newElement != null){
				if(!newElement.url.Contains(Application.identifier)) krakenList.Add(newElement);
			}
		}

		OrderData();
		CastRead();
	}

	/// <summary>
	/// Returns null when the Android URL cell holds the text "null". Convert.ToInt32 throws on a
	/// value cell that is not numeric.
	/// </summary>
	AdKraken GetElement(int index){
		AdKraken result = null;

		if(androidUrls[index] != "null")
			result = new AdKraken(Convert.ToInt32(androidValues[index]), textures[index], androidUrls[index]);

		return result;
	}

	/// <summary>
	/// Orders by adValue, highest first: 5, 10 and 1 sort to 10, 5, 1. Equal values compare as 0,
	/// and List.Sort may leave them in any order.
	/// </summary>
	public class Comparator : IComparer<AdKraken> {
		int IComparer<AdKraken>.Compare(AdKraken ag1, AdKraken ag2) {
			if (ag1.adValue > ag2.adValue)
				return -1;
			if (ag1.adValue < ag2.adValue)
				return 1;
			else return 0;
		}

		public static IComparer<AdKraken> sortAdGroups() {
			return new Comparator();
		}
	}

	/// <summary>
	/// Marked Serializable so Unity can serialize the entries of the public krakenList field.
	/// </summary>
	[System.Serializable]
	public class AdKraken{		
		public int adValue;
		public string texture = string.Empty;
		public string url = string.Empty;

		public AdKraken(int _adValue, string _texture, string _url){
			adValue = _adValue;
			texture = _texture;
			url = _url;
		}
	}

	public void OrderData(){
		krakenList.Sort(Comparator.sortAdGroups());
	}

	/// <summary>
	/// Raises OnRead only when a handler is subscribed.
	/// </summary>
	public static void CastRead(){
		if(OnRead != null) OnRead();
	}
}
