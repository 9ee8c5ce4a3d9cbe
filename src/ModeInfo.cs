/*
 * Keeps the game-mode state (which mode is active, which are unlocked or already entered, whether
 * the unlock dialog was shown) and the player's car pose in PlayerPrefs, behind one lazily created
 * instance that survives scene loads. Each bool property has no field of its own: it reads or
 * writes a 0/1 int under its key on every access. GameStartSet seeds first-run defaults once, and
 * the car pose is saved and read under keys prefixed by whichever mode flags are set, so each mode
 * keeps its own pose.
 */
using UnityEngine;
using GameDataEditor;
using I2.Loc;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class ModeInfo : MonoBehaviour {
	private static ModeInfo sington;
	/// <summary>
	/// These keys are serialized, so a value stored on an instance in the Inspector replaces the
	/// default; the career and car keys below always use their defaults.
	/// </summary>
	[SerializeField, ReadOnly]
	private string IsFreeModePrefs	= "IsFreeMode";
	[SerializeField, ReadOnly]
	private string FreeModeIsUnLockPrefs	= "FreeModeIsUnLock";
	[SerializeField, ReadOnly]
	private string HaveEnteredFreeModePrefs	= "HaveEnteredFreeMode";
	[SerializeField, ReadOnly]
	private string HasShowFreeModeUnlockDialogPrefs	= "HasShowFreeModeUnlockDialog";

	[SerializeField, ReadOnly]
	private string IsSchoolBusModePrefs	= "IsSchoolBusMode";
	[SerializeField, ReadOnly]
	private string SchoolBusModeIsUnlockPrefs	= "SchoolBusModeIsUnlock";

	private string IsCareerModePrefs	= "IsCareerMode";
	private string CareerModeUnlockPrefs	= "CareerModeUnlock";
	private string HaveEnterCareerPrefs	= "HaveEnterCareer";

	private string carPosition_X		= "carPosition_X";
	private string carPosition_Y		= "carPosition_Y";
	private string carPosition_Z		= "carPosition_Z";
	private string carAngle_X			= "carAngle_X";
	private string carAngle_Y			= "carAngle_Y";
	private string carAngle_Z			= "carAngle_Z";

	/// <summary>
	/// Creates the host object on first use and marks it DontDestroyOnLoad before seeding defaults,
	/// so later scenes get the same instance.
	/// </summary>
	public static ModeInfo GetSington(){
		if (sington == null) {
			GameObject _singtonObject = new GameObject ();
			_singtonObject.name = "ModeInfoSington";
			DontDestroyOnLoad (_singtonObject);
			sington = _singtonObject.AddComponent<ModeInfo> ();
			sington.GameStartSet ();
		}
		return sington;
	}

	/// <summary>
	/// Each component goes under its own float key after the mode prefix, e.g. in school bus mode
	/// position.x is stored as "SchoolModecarPosition_X".
	/// </summary>
	public void StoreCarPosition( Vector3 position,  Vector3 angle){
		string keyPrefix = GetCurrentModeKey ();
		PlayerPrefs.SetFloat (keyPrefix + carPosition_X, position.x);
		PlayerPrefs.SetFloat (keyPrefix + carPosition_Y, position.y);
		PlayerPrefs.SetFloat (keyPrefix + carPosition_Z, position.z);
		
		PlayerPrefs.SetFloat (keyPrefix + carAngle_X, angle.x);
		PlayerPrefs.SetFloat (keyPrefix + carAngle_Y, angle.y);
		PlayerPrefs.SetFloat (keyPrefix + carAngle_Z, angle.z);
	}

	/// <summary>
	/// A key that was never stored reads as 0, so with no saved pose for the current mode this
	/// returns Vector3.zero; oldCarAngle behaves the same.
	/// </summary>
	public Vector3 oldCarPosition(){
		string keyPrefix = GetCurrentModeKey ();
		Vector3 rtnVec = new Vector3(PlayerPrefs.GetFloat (keyPrefix + carPosition_X),
			PlayerPrefs.GetFloat (keyPrefix + carPosition_Y),
			PlayerPrefs.GetFloat (keyPrefix + carPosition_Z));
		return rtnVec;
	}

	public Vector3 oldCarAngle(){
		string keyPrefix = GetCurrentModeKey ();
		Vector3 rtnVec = new Vector3(PlayerPrefs.GetFloat (keyPrefix + carAngle_X),
			PlayerPrefs.GetFloat (keyPrefix + carAngle_Y),
			PlayerPrefs.GetFloat (keyPrefix + carAngle_Z));
		return rtnVec;
	}

	/// <summary>
	/// Adds one label per mode flag that is set, in the order free, career, school: only school bus
	/// mode gives "SchoolMode", free and school together give "FreeModeSchoolMode", and no flag
	/// gives an empty prefix.
	/// </summary>
	public string GetCurrentModeKey(){
		string keyPrefix = string.Empty;
		keyPrefix += IsInFreeMode ? "FreeMode" : string.Empty;
		keyPrefix += IsInCareerMode ? "CareerMode" : string.Empty;
		keyPrefix += IsInSchoolBusMode ? "SchoolMode" : string.Empty;
		return keyPrefix;
	}

	void Start(){
		this.GameStartSet ();
	}

	/// <summary>
	/// The FristTime_Set key lets the body run once per PlayerPrefs store, so the second call from
	/// Start after GetSington changes nothing; the defaults leave only school bus mode active and
	/// unlocked.
	/// </summary>
	public void GameStartSet (){
		if (PlayerPrefs.GetInt ("FristTime_Set", 0) == 0) {

			IsInFreeMode = false;
			UnlockFreeMode = false;
			HasEnterFreeMode = false;

			IsInCareerMode = false;
			UnlockCareerMode = false;
			HaveEnterCareer = false;

			IsInSchoolBusMode = true;
			UnlockSchoolBusMode = true;

			PlayerPrefs.SetInt ("FristTime_Set", 1);
		}
	}

	/// <summary>
	/// Every mode property below follows this pattern, so setting one writes straight to
	/// PlayerPrefs and any other reader sees the new value at once.
	/// </summary>
	public bool IsInFreeMode{
		get{ 
			return PlayerPrefsIntToBool (IsFreeModePrefs);
		}
		set{ 
			BoolToPlayerPrefsInt (IsFreeModePrefs, value);
		}
	}

	public bool UnlockFreeMode{
		get{ 
			return PlayerPrefsIntToBool (FreeModeIsUnLockPrefs);
		}
		set{
			BoolToPlayerPrefsInt (FreeModeIsUnLockPrefs, value);
		}
	}

	public bool HasEnterFreeMode{
		get{ 
			return PlayerPrefsIntToBool (HaveEnteredFreeModePrefs);
		}
		set{
			BoolToPlayerPrefsInt (HaveEnteredFreeModePrefs, value);
		}
	}

	public bool HasShowFreeModeUnlockDialog{
		get{ 
			return PlayerPrefsIntToBool (HasShowFreeModeUnlockDialogPrefs);
		}
		set{
			BoolToPlayerPrefsInt (HasShowFreeModeUnlockDialogPrefs, value);
		}
	}

	public bool IsInSchoolBusMode{
		get{ 
			return PlayerPrefsIntToBool (IsSchoolBusModePrefs);
		}
		set{ 
			BoolToPlayerPrefsInt (IsSchoolBusModePrefs, value);
		}
	}

	public bool UnlockSchoolBusMode{
		get{ 
			return PlayerPrefsIntToBool (SchoolBusModeIsUnlockPrefs);
		}
		set{
			BoolToPlayerPrefsInt (SchoolBusModeIsUnlockPrefs, value);
		}
	}

	public bool IsInCareerMode{
		get{ 
			return PlayerPrefsIntToBool (IsCareerModePrefs);
		}
		set{ 
			BoolToPlayerPrefsInt (IsCareerModePrefs, value);
		}
	}

	public bool UnlockCareerMode{
		get{ 
			return PlayerPrefsIntToBool (CareerModeUnlockPrefs);
		}
		set{
			BoolToPlayerPrefsInt (CareerModeUnlockPrefs, value);
		}
	}

	public bool HaveEnterCareer{
		get{ 
			return PlayerPrefsIntToBool (HaveEnterCareerPrefs);
		}
		set{
			BoolToPlayerPrefsInt (HaveEnterCareerPrefs, value);
		}
	}

	/// <summary>
	/// Returns false for every state.
	/// </summary>
	public bool CanAutoMaticUnlockFreeMode(){
		return false;
	}

	public int NowStarNumber(){
		return GameConfiguration.GetNowUnLockStar();
	}

	public static bool PlayerPrefsIntToBool(string key){
		return PlayerPrefsIntToBool (key, false);
	}
	/// <summary>
	/// Only a stored 1 reads as true; any other stored int is false, and a missing key falls back
	/// to defaultValue.
	/// </summary>
	public static bool PlayerPrefsIntToBool(string key, bool defaultValue){
		return PlayerPrefs.GetInt (key, defaultValue ? 1 : 0) == 1;
	}

	public static void BoolToPlayerPrefsInt(string key, bool value){
		PlayerPrefs.SetInt (key, value ? 1 : 0 );
	}

}
