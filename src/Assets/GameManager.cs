/*
 * Keeps the player's saved state as two JSON strings in PlayerPrefs: "Characters" maps each
 * character sprite name to an unlock flag, and "Playerinfo" holds score, coins, power-up counts,
 * audio, ad and tutorial flags, video counters, next gift time and the chosen sprite. Start sizes
 * the splash sprite to the camera view and calls Initialize. Initialize sets up input and audio,
 * loads characters, runs the scene-1 setup that shows the main menu, then loads player info.
 * LoadCharacters reads sprite names from WindowManager's character window, and SavePlayerInfo and
 * LoadPlayerInfo touch IngameManager's player renderer, so those objects must exist first. Most
 * mutators save straight away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using MiniJSON;
using UnityEngine.Advertisements;

public class GameManager : Singleton<GameManager> {

	public string Android_AppIdAD;
	public string[] AndoridZoneIds;

	public string IOS_AppIdAD;
	public string[] IosZoneIds;

    public string mS_ZoneId = string.Empty;
    public List<string> mL_ZoneIds = new List<string>();
    public List<String> mL_AvaibleZones = new List<string>();
    public DateTime NextGiftDate;
    public DateTime NextVideoDate;
    /// <summary>
    /// Sprite name to unlocked flag. LoadCharacters fills it once per name, and UnlockCharacter and
    /// UnlockAllCharacters set entries to true.
    /// </summary>
    Dictionary<string, bool> mD_Characters = new Dictionary<string, bool>();
    /// <summary>
    /// Characters still locked at load time, keyed by sprite name. UnlockCharacter removes entries
    /// as they are unlocked.
    /// </summary>
    Dictionary<string, Sprite> mD_AvaibleCharacters = new Dictionary<string, Sprite>();
    /// <summary>
    /// Indexes into the character sprite array of the characters that were locked at load time.
    /// </summary>
    List<int> mL_CharsAvaibleIndexes = new List<int>();

    public bool mB_Music;
    public bool mB_Sounds;
    public bool mB_Notifications;
    public bool mB_Rated;

    /// <summary>
    /// These counts stay at one when there is no save or the key is missing. The Spend methods
    /// decrement them, and they are stored as strings.
    /// </summary>
    public int mI_SandClockPowerUps = 1;
    public int mI_ShieldPowerUps = 1;
    public int mI_FreezePowerUps = 1;

    [HideInInspector]
    public bool mB_LoadedFromBeginning = false;

	public static bool HasFinishedLoading = false;

	public GameObject LoadingSplashScreen;
    public SpriteRenderer SplashScreen;
    public static short FIRST_VIDEO = 0;
	/// <summary>
	/// VideoIterator cycles this through 0, 1, 2, and it is saved in "Playerinfo".
	/// </summary>
	public short VIDEO_IT = 0;
	public static bool ShowTutorial = true;

	public static Sprite lastUnlockedCharacter;
	public int mI_HighScore;
	public int mI_Money;
	public int unlockedChars;
	private int chartIt;
	private bool videoShowed;
	private EventDelegate currDelegate;

    /// <summary>
    /// Price of the next unlock, indexed by how many characters are already unlocked. With the
    /// default two unlocked, the next one costs characterPrices[2] = 250. From 17 unlocked on, it
    /// stays at the last entry, 1500.
    /// </summary>
    public int[] characterPrices = { 0,
                                     0,
                                     250,
                                     250,
                                     500,
                                     500,
                                     500,
                                     500,
                                     1000,
                                     1000,
                                     1000,
                                     1000,
                                     1500,
                                     1500,
                                     1500,
                                     1500,
                                     1500 };

    /**
	 * Constructor
	 */
    protected GameManager() { }
	
	/**
	 * Base Methods
	 */

    private void Start() {
        int screenHeightInPixels = Screen.height;
        int screenWidthInPixels = Screen.width;

        // The orthographic size is half the height of the screen in world units.
        float orthographicHeight = Camera.main.orthographicSize * 2f;
        // Width comes from the aspect ratio. For example, orthographicSize 5 on a 1920x1080 screen
        // gives a height of 10 and a width of 10 / 1080 * 1920 ≈ 17.78 world units.
        float orthographicWidth = orthographicHeight / screenHeightInPixels * screenWidthInPixels;

        // Dividing the view size by the sprite's world bounds makes the sprite cover the whole
        // view. It stretches if the aspects differ.
        Vector3 scale = new Vector3( orthographicWidth / SplashScreen.sprite.bounds.size.x,
                                    orthographicHeight / SplashScreen.sprite.bounds.size.y, 1 );

        SplashScreen.transform.localScale = scale;

        Singleton<GameManager>.GetInstance().Initialize();
    }

    public void Initialize() {

		// The manager object survives scene loads, so this state and the saved flags persist
		// across scenes.
		DontDestroyOnLoad( this.gameObject );
		InitializePlugins();
		Singleton<InputManager>.GetInstance().Initialize();

        Singleton<SwapAudio>.GetInstance().Initialize();
        Singleton<SwapAudio>.GetInstance().SetMusicVolume(88);
        Singleton<SwapAudio>.GetInstance().SetFXVolume(80);

        mB_LoadedFromBeginning = true;

		LoadCharacters();

        // The scene-1 setup runs before LoadPlayerInfo because it re-initializes audio at volumes
        // 88/80. A mute that LoadPlayerInfo applies afterwards is therefore not overwritten.
        OnLevelWasLoaded( 1 );
		LoadPlayerInfo();
        Singleton<IngameManager>.GetInstance().Initialize( true );
    }

	/// <summary>
	/// Returns true on the first of every three calls: 0→1 returns true, 1→2 returns false, and 2→3
	/// wraps to 0 and returns false. A larger value loaded from the save wraps to 0 on the next
	/// call.
	/// </summary>
	public bool VideoIterator ()  {

		if (VIDEO_IT == 0) {
			VIDEO_IT++;
			return true;
		}
		else {
			VIDEO_IT++;
			if ( VIDEO_IT >= 3) {
				VIDEO_IT = 0;
			}
			return false;
		}
	}

	/// <summary>
	/// Level 0 builds the UI and shows the main menu. Level 1 does the same but also restarts audio
	/// with the "Menu" track and hides the loading splash. Other levels do nothing.
	/// </summary>
	void OnLevelWasLoaded(int level){
		if ( level == 0  ) {
			Singleton<IngameManager> .GetInstance().CalculateResolution();
			Singleton<WindowManager> .GetInstance().Initialize();
			Singleton<EntityManager> .GetInstance().Initialize();
			Singleton<UI_Manager> .GetInstance().SetState(false);
            Singleton<WindowManager> .GetInstance().ShowWindow(WINDOWSTYPES.MAIN_MENU);
			HasFinishedLoading = true;
		}

		if ( level == 1 ) {
			Singleton<SwapAudio> .GetInstance().Initialize();
			Singleton<SwapAudio> .GetInstance().SetMusicVolume(88);
			Singleton<SwapAudio> .GetInstance().SetFXVolume(80);
			Singleton<SwapAudio> .GetInstance().Play("Menu", true);

			Singleton<IngameManager>.GetInstance().CalculateResolution();
            Singleton<WindowManager> .GetInstance().Initialize();
            Singleton<EntityManager> .GetInstance().Initialize();
            Singleton<UI_Manager> .GetInstance().SetState(false);
            LoadingSplashScreen.SetActive(false);

            Singleton<WindowManager> .GetInstance().ShowWindow(WINDOWSTYPES.MAIN_MENU);

			HasFinishedLoading = true;
		}
	}

	void LoadCharacters(){

		PickCharacter_Window mPCW = Singleton < WindowManager > .GetInstance ().AllCharactersWindow;

		String all = PlayerPrefs.GetString("Characters");
		// A saved string containing "Pirate" is thrown away, so the default set below is built
		// instead.
		if (all.Contains("Pirate")) {
			all = string.Empty;
		}

		// The default set has the first two sprites unlocked and every other sprite locked, stored
		// as the strings "True"/"False".
		if (string.IsNullOrEmpty(all)) {
			Dictionary<string, object> dict = new Dictionary<string, object> ();	// Save new
			for (int i = 0; i < mPCW.mA_AllCharactersSprites.Length; i++) {
				if(i == 0 || i == 1){
					dict.Add(mPCW.mA_AllCharactersSprites[i].name, "True");
				}else{
					dict.Add(mPCW.mA_AllCharactersSprites[i].name, "False");
				}
			}
			all = Json.Serialize (dict);
		}

		int j = 0;
		unlockedChars = 0;
		Dictionary<string, object> data = (Dictionary<string, object> )Json.Deserialize ( all );

		// When the counts differ, saved names that no longer match a sprite are dropped and new
		// sprites are added as locked. A bool false prints as "False", so it reads as locked
		// below. If the counts match but the names differ, this step is skipped, but the check at
		// 202 still ignores unknown names.
		if(mPCW.mA_AllCharactersSprites.Count() != data.Count()){
			List<string> savedNames = data.Select(x => x.Key).ToList();
			foreach (var item in savedNames.Except(mPCW.mA_AllCharactersSprites.Select(x => x.name))) {
						data.Remove(item);
			}

			foreach (var item in mPCW.mA_AllCharactersSprites.Select(x => x.name).Except(savedNames)) {
						data.Add(item, false);
			}
		}

		UnityEngine.Debug.Log (all);
		foreach(KeyValuePair<string, object> kvp in data ){

			string name = kvp.Key;
			string val = kvp.Value.ToString();

			if (mPCW.mA_AllCharactersSprites.Where(x => x.name == name).Count() == 0) {
				continue;
			}
			j = Array.FindIndex(mPCW.mA_AllCharactersSprites, x => x.name == name);

			bool unlocked = false;
			// The value must be exactly "True", the form bool.ToString produces in SaveCharacters.
			if(val == "True"){
				unlocked = true;
				
				unlockedChars++;
			}
			
			// A name already present keeps its existing entry. It has still been counted above,
			// because the count is reset at 182 on every call.
			if( mD_Characters.ContainsKey( name )) {
				continue;
			}

			mD_Characters.Add(name, unlocked);
			if(!unlocked){
				mL_CharsAvaibleIndexes.Add(j);
				mD_AvaibleCharacters.Add(mPCW.mA_AllCharactersSprites[j].name, 
				                         mPCW.mA_AllCharactersSprites[j]);
			}

			j++;
		}

		// The price is clamped to the last entry. For example, 3 unlocked gives characterPrices[3]
		// = 250, and 20 unlocked gives 1500.
		if (unlockedChars >= characterPrices.Length) {
			UNLOCK_MONEY = characterPrices[characterPrices.Length - 1];
			}
				else {
			UNLOCK_MONEY = characterPrices[unlockedChars];
				}

		// Writing back persists any names added or removed during reconciliation.
		SaveCharacters ();
	}
	
	public void SaveCharacters(){
		Dictionary<string, object> dict = new Dictionary<string, object> ();

		foreach(KeyValuePair<string, bool> kvp in mD_Characters){

			dict.Add(kvp.Key, kvp.Value.ToString() );
		}

        String json_dump = Json.Serialize(dict);
		PlayerPrefs.SetString("Characters", json_dump);
    }
	
	/// <summary>
	/// key selects the unlock flag and index selects the locked-sprite entry, both by sprite name.
	/// An unknown key changes nothing.
	/// </summary>
	public void UnlockCharacter(string key, string index){

		if (mD_Characters.ContainsKey(key)) {
			mD_Characters[key] = true;
			if(mD_AvaibleCharacters.ContainsKey(index)){
				mD_AvaibleCharacters.Remove(index);
			}

			SaveCharacters();

			unlockedChars++;
			// Moving from 2 to 3 unlocked sets the next price to characterPrices[3] = 250.
			if (unlockedChars >= characterPrices.Length) {
			UNLOCK_MONEY = characterPrices[characterPrices.Length - 1];
			}
				else {
			UNLOCK_MONEY = characterPrices[unlockedChars];
				}

			Singleton<WindowManager> .GetInstance ().AllCharactersWindow.UnlockCharacter ( key );
		}
	}

	/// <summary>
	/// Names that are not known read as locked.
	/// </summary>
	public bool GetUnlockedChar(string character){
		if (mD_Characters.ContainsKey (character)) {
			return mD_Characters [character];
		} else {
			return false;
		}
	}

	public void LoadPlayerInfo(){

		String jsonString = PlayerPrefs.GetString("Playerinfo");
		UnityEngine.Debug.Log(jsonString);

		// With no save, score and money are zeroed and audio is on. Power-up counts, dates and the
		// static flags keep their current values.
		if(string.IsNullOrEmpty(jsonString)){
			Debug.Log("No saved data from player");
			mI_HighScore = 0;
			mI_Money = 0;
			mB_Music = true;
			mB_Sounds = true;
			return;
		}

		Dictionary<string, object> data;

        if (jsonString != string.Empty) {
			data = (Dictionary<string, object>)Json.Deserialize(jsonString);
        } else {
            return;
        }

		mB_Music = false;
		mB_Sounds = false;

		string val = string.Empty;
		string moneyVal = string.Empty;

		if(data.ContainsKey("HighScore")) {
			val = data["HighScore"].ToString();
			// On failure, TryParse writes 0 into the field, so a malformed score loads as 0.
			if(!int.TryParse(val, out mI_HighScore)) {
				UnityEngine.Debug.LogError ("Highscore has an incorrect format");
			}
		}
		if(data.ContainsKey("Coins")){
                Debug.Log("Robin:Coins" + data["Coins"].ToString());
			moneyVal = data["Coins"].ToString();
			if(!int.TryParse(moneyVal, out mI_Money)) {
				UnityEngine.Debug.LogError ("Money has an incorrect format");
			}
            }

        val = string.Empty;

		if(data.ContainsKey("NextGift")){
			val = data["NextGift"].ToString();
			// On failure, TryParse leaves NextGiftDate at DateTime.MinValue.
			if(!DateTime.TryParse(val, out NextGiftDate)) {
				UnityEngine.Debug.LogError ("Next Date has an incorrect format");
			}
		}
		
		val = string.Empty;
		
		// The saved sprite name is matched against the character sprites and applied to the
		// player's renderer, texture and Idle animation. If nothing matches, the player sprite
		// stays as it is.
		if(data.ContainsKey("PlayerAnim")){

			val = data["PlayerAnim"].ToString();
			Debug.Log("Spritename " + val );

			Sprite[] sprites = Singleton < WindowManager > .GetInstance ().AllCharactersWindow.mA_AllCharactersSprites;
			foreach (Sprite item in sprites) { 
				Debug.Log(item.name );
				if (item.name == val) {
					Debug.Log("found fucking sprite " + val);
					Singleton<IngameManager> .GetInstance().mC_CurrentSprite = item;
					Debug.Log("Renderer name " + Singleton<IngameManager>.GetInstance().playerController.myRenderer.gameObject.name);
					Singleton<IngameManager>.GetInstance().playerController.myRenderer.sprite = item;
					Singleton<IngameManager>.GetInstance().playerController.myRenderer.material.mainTexture = Singleton<IngameManager>.GetInstance().playerController.myRenderer.sprite.texture;
					Singleton<IngameManager>.GetInstance().playerController.myAnimator.Play("Idle");
					break;
				}
			}
		}

		val = string.Empty;

		// Any value other than "false", ignoring case, shows the tutorial.
		if(data.ContainsKey("Tutorial")){
			val = data["Tutorial"].ToString().ToLower();
			if (val == "false") {
				ShowTutorial = false;
			}else{
				ShowTutorial = true;
			}
		}

		val = string.Empty;

		if(data.ContainsKey("ShowAds")){
			val = data["ShowAds"].ToString().ToLower();
			if (val == "false") {
				GameManager.SHOW_ADS = false;
			}else{
				GameManager.SHOW_ADS = true;
			}
		}

		val = string.Empty;

		if(data.ContainsKey("FirstVideo")){
			val = data["FirstVideo"].ToString();
			// short.Parse and int.Parse throw on a malformed value, which stops the rest of this
			// load.
			FIRST_VIDEO = short.Parse(val);
		}
		
		val = string.Empty;

		if(data.ContainsKey("VideoIt")){
			val = data["VideoIt"].ToString();
			VIDEO_IT = short.Parse(val);
		}
		
		val = string.Empty;

		if(data.ContainsKey("Shield")){
			val = data["Shield"].ToString();
			mI_ShieldPowerUps = int.Parse(val);
		}

		val = string.Empty;

		if(data.ContainsKey("Freeze")){
			val = data["Freeze"].ToString();
			mI_FreezePowerUps = int.Parse(val);
		}

		val = string.Empty;

		if(data.ContainsKey("Sand")){
			val = data["Sand"].ToString();
			mI_SandClockPowerUps = int.Parse(val);
		}
	

		// Music defaults to on. Only the exact string "False" turns it off, matching what
		// SavePlayerInfo writes.
		mB_Music = true;

		if(data.ContainsKey("Music")){
			val = data["Music"].ToString();
			if (val == "False") {
				mB_Music = false;
			}
		}
		
		mB_Sounds = true;
		
		if(data.ContainsKey("Sounds")){
			val = data["Sounds"].ToString();
			if (val == "False") {
				mB_Sounds = false;
			}
		}
		
		// Muting is done by setting the volume to zero. When a flag is on, the volume set during
		// initialization stays.
		if(!mB_Music){
            Singleton<SwapAudio>.GetInstance().SetMusicVolume(0);
		}

		if(!mB_Sounds){
            Singleton<SwapAudio>.GetInstance().SetFXVolume(0);
		}

		mB_Rated = false;
		if (data.ContainsKey("Rate")) {
			val = data["Rate"].ToString();
			if (val == "True") {
				mB_Rated = true;
			}
		}

		// If "Coins" was missing, moneyVal is empty, so Parse throws. The catch then leaves
		// mI_Money unchanged.
		try {
      		mI_Money = Int32.Parse(moneyVal);
    	}catch {
    		Debug.Log("Robin, Error Parse Money");
    	}
    }
	
	/// <summary>
	/// Each call rebuilds and overwrites the whole "Playerinfo" entry. It reads the current player
	/// sprite name, so the player renderer must have a sprite.
	/// </summary>
	public void SavePlayerInfo(){
		
		Dictionary<string, object> dict = new Dictionary<string,object>();

		// High score
		dict.Add("HighScore", mI_HighScore);

		// Money
		dict.Add("Coins", mI_Money);
		// The date is written with the current culture's format and read back with
		// DateTime.TryParse, which also uses the current culture.
		dict.Add("NextGift", NextGiftDate.ToString());

		dict.Add("FirstVideo", FIRST_VIDEO.ToString());
		dict.Add("VideoIt", VIDEO_IT.ToString());

		dict.Add("ShowAds", SHOW_ADS.ToString());

		dict.Add("Tutorial", ShowTutorial.ToString());
		UnityEngine.Debug.Log("Setting default player anim " + Singleton < IngameManager > .GetInstance().playerController.myRenderer.sprite.name);
		dict.Add("PlayerAnim", Singleton < IngameManager > .GetInstance().playerController.myRenderer.sprite.name);

		dict.Add("Shield", mI_ShieldPowerUps.ToString());
		dict.Add("Sand", mI_SandClockPowerUps.ToString());
		dict.Add("Freeze", mI_FreezePowerUps.ToString());

		dict.Add("Rate", mB_Rated.ToString() );
		
		// Sound and music
		dict.Add("Music", mB_Music.ToString());
		dict.Add("Sounds", mB_Sounds.ToString());

		string jsonDataString = Json.Serialize (dict);

		PlayerPrefs.SetString("Playerinfo", jsonDataString);
	}

	/// <summary>
	/// Both updates replace the value rather than add to it, so callers pass the new total.
	/// </summary>
	public void UpdateHighScore(int amount){
		mI_HighScore = amount;
		SavePlayerInfo ();
	}

	public void UpdateMoney(int amount){
		mI_Money = amount;
		SavePlayerInfo ();
	}

	/*
	 * Test
	 */
	DateTime GetDate( DateTime current ) {

		// Adds 30 minutes by hand, rolling over the hour, day, month and year. For example, 10:45
		// becomes 11:15, and 23:40 on January 31 becomes 00:10 on February 1.
		int year = current.Year;
		int month = current.Month;
		int day = current.Day;
		int hour = current.Hour;
		int minute = current.Minute;

		if( ( current.Minute + 30 ) >= 60){

			minute = ( current.Minute + 30 )% 60;

			if(hour + 1 >= 24){

				hour = 0;

				switch( month ) {
					case 1: case 3: case 5: case 7: case 8: case 10: case 12:
						if(day + 1 > 31){
							day = 1;
							month++;
						}
						else{
							day++;
						}

						break;
					case 2:
						if( year % 4 == 0){
							if(day + 1 > 29){
								day = 1;
								month++;
							}
							else if(day + 1 > 28){
								day = 1;
								month++;
							}
							else{
								day++;
							}
						}
						break;
					default:
						if(day + 1 > 30){
							day = 1;
							month++;
						}
						else{
							day++;
						}

						break;
				}

				if(month > 12){
					month = 1;
					year++;
				}

			}else{
				hour++;
			}
		}else{
			minute += 30;
		}

		return new DateTime(year, month, day, hour, minute, current.Second);
	}

	public void SetNotification( string notMSG ){
		// Only when the notifications flag is off does this set the next gift to UTC now plus
		// CONSTANTS.MINUTES_SURPRISE and save it.
		if (!mB_Notifications) {
            NextGiftDate = System.DateTime.UtcNow.AddMinutes( CONSTANTS.MINUTES_SURPRISE );
            print(NextGiftDate);

			SavePlayerInfo();
		}
	}

	/// <summary>
	/// Toggles music between volume 88 and 0, saves, and returns the new state. TurnSounds does the
	/// same with 80.
	/// </summary>
	public bool TurnMusic(){
		mB_Music = !mB_Music;
		float volume = 0;
		if( mB_Music ){
			volume = 88;
		}
		Singleton < SwapAudio > .GetInstance().SetMusicVolume(volume);
		SavePlayerInfo ();
		return mB_Music;
	}

	public bool TurnSounds(){
		mB_Sounds = !mB_Sounds;
		float volume = 0;
		if( mB_Sounds ){
			volume = 80;
		}
		Singleton < SwapAudio > .GetInstance().SetFXVolume(volume);
		SavePlayerInfo ();
		return mB_Sounds;
	}

	public void SendToRate() {
		Application.OpenURL( "http://www.rate.example/rate/cs" );
		// The rated flag is set as soon as the page is opened, whatever the user does there.
		mB_Rated = true;
		SavePlayerInfo ();
	}

	public Dictionary <string, Sprite> getAvaibleCharacters(){
		// Returns the live dictionary, so changes made by callers affect this manager.
		return mD_AvaibleCharacters;
	}

	public void SpendSandClock() {
		// Each Spend method decrements its count and saves at once.
		mI_SandClockPowerUps--;
		SavePlayerInfo();
	}

	public void SpendShield() {
		mI_ShieldPowerUps--;
		SavePlayerInfo();
	}

	public void SpendFreeze() {
		mI_FreezePowerUps--;
		SavePlayerInfo();
	}

	private void InitializePlugins() {
	}

	public void LocalyticsLog( string _event ) {
	}

    public void GoogleAnalyticsLog(string action, string log) {
    }
    public void SetDelegate(EventDelegate del) {
        currDelegate = del;
    }

    public void ExecuteDelegate() {
        // SetDelegate must have been called first. The delegate is cleared after it runs.
        currDelegate.Execute();
        currDelegate.Clear();
    }

	public static string charToUnlock = string.Empty;

    /// <summary>
    /// Saved and loaded through "Playerinfo" as "True"/"False".
    /// </summary>
    public static bool SHOW_ADS = true;
	/// <summary>
	/// Kept in step with characterPrices by LoadCharacters and UnlockCharacter.
	/// </summary>
	public static int UNLOCK_MONEY = 0;

	public void UnlockAllCharacters() {
        // The keys are copied first, because assigning through the indexer while enumerating Keys
        // throws.
        List<string> keysList = new List<string>(mD_Characters.Keys);

        foreach (string key in keysList)
        { 
            mD_Characters[key] = true;
        }
        SaveCharacters();
    }

    /// <summary>
    /// Clears the ad flag, saves it, and hides the banner through AutoLoadNext.
    /// </summary>
    public void DisableAds() {
        SHOW_ADS = false;
        SavePlayerInfo();
        AutoLoadNext.hideBanner();
    }

    public void makePurchaseUnlockAll() {
        // The purchase and the restore both use the "unlock_all" product with onJFPurchase as the
        // callback.
        Billing.Purchase("unlock_all", onJFPurchase);
    }

    public void makeRestorePurchase() {
        Billing.Restore("unlock_all", onJFPurchase);
	}

    /// <summary>
    /// A completed purchase or restore disables ads and unlocks every character.
    /// </summary>
    public void onJFPurchase() {
        Debug.Log("OnJF");
        DisableAds();
        UnlockAllCharacters();
        SaveCharacters();
    }
}
