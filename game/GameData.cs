/*
 * Stores progress and settings as static getters and setters over PlayerPrefs, plus a few
 * in-memory statics for the coin multiplier, current mode and a saved position and rotation. Many
 * keys join a prefix with level, mode, vehicle or item numbers, so a getter and its setter must
 * build the key the same way. Flags are stored either as the string "true" or as the int 1.
 * Several getters turn the PlayerPrefs default of 0 into a fallback of 1 or -1.
 */
using UnityEngine;




public class GameData : MonoBehaviour {
	
	/// <summary>
	/// Coin multiplier. It is raised to 2 by SetVIPTo(1) or SetVIPSession(1), and SetVIPSession(0)
	/// sets it back to 1 unless VIP was bought.
	/// </summary>
	public static int vipBonus = 1;
	
	public static float startTime = Time.time;
	
	/// <summary>
	/// Starts at 1 and changes only through SetMode, so after a restart it can differ from GetMode.
	/// </summary>
	public static int currentMode = 1;
	
	public static Vector3 savedposition;
	public static Quaternion savedRotation;
	
	public static int starCollected = 0;
	
	public static void SetCarMode(int mode){
		PlayerPrefs.SetInt("CarMode",mode);
	}
	public static int GetCarMode(){
		return PlayerPrefs.GetInt("CarMode", 1);
	}
	
	/// <summary>
	/// Unlike the rest, these are instance methods and need a GameData component; item 3 is keyed
	/// "IsItem3Purchased".
	/// </summary>
	public void SetIsItemPurchasedTo(string lockVal, int _ItemNo){
		PlayerPrefs.SetString ("IsItem"+_ItemNo+"Purchased",lockVal);
	}
	
	public bool GetIsItemPurchased(int _ItemNo){
		// Only the exact string "true" counts as purchased.
		if(PlayerPrefs.GetString("IsItem"+_ItemNo+"Purchased")=="true"){
			return true;
		}
		else{
			return false;
		}
	}

	public static bool canSavePlayer(){
		if(PlayerPrefs.GetString("CanSavedPlayer")=="true"){
			return true;
		}
		else{
			return false;
		}
	}
	
	public static void SetCanSavePlayerTo(string val){
		PlayerPrefs.SetString("CanSavedPlayer" , val);
	}
	
	/// <summary>
	/// Kept only in memory, so the saved point is lost when the game exits.
	/// </summary>
	public static void SetSavePointData(GameObject obj){
		savedposition = obj.transform.position;
		savedRotation = obj.transform.rotation;
	}
	
	public static void SetTotalScore(int totalScore){
		PlayerPrefs.SetInt("TotalScore", totalScore);		
	}
	
	/// <summary>
	/// Updates both the stored mode and the in-memory currentMode.
	/// </summary>
	public static void SetMode(int modeVal){
		PlayerPrefs.SetInt("Mode",modeVal);
		currentMode = modeVal;
	}
	
	public static int GetMode(){
		return PlayerPrefs.GetInt("Mode", 1);
	}
	
	public static bool IsCarSession(){
		if(PlayerPrefs.GetInt("IsCarSession")==1){
			return true;
		}
		else{
			return false;
		}
	}
	
	public static void SetCarSessionTo(int val){
		PlayerPrefs.SetInt("IsCarSession",val);
	}
	
	public static bool IsVIPSession(){
		if(PlayerPrefs.GetInt("IsVIPSession")==1){
			return true;
		}
		else{
			return false;
		}
	}
	
	public static void SetVIPSession(int val){
		if(val==1){
			vipBonus = 2;	
		}
		else if(!IsVIP()){
			vipBonus = 1;
		}
		
		PlayerPrefs.SetInt("IsVIPSession",val);
	}

	
	public static bool IsVIP(){
		if(PlayerPrefs.GetInt("IsVIP")==1){
			return true;
		}
		else{
			return false;
		}
	}
	
	/// <summary>
	/// A value other than 1 stores the flag but leaves vipBonus unchanged.
	/// </summary>
	public static void SetVIPTo(int val){
		if(val==1){
			vipBonus = 2;	
		}
		
		PlayerPrefs.SetInt("IsVIP",val);
	}
	
	public static int GetTotalScore(){
		return PlayerPrefs.GetInt("TotalScore");
	}
	
	public static void SetLevelBest(int levelBest, int level, int mode){
		// Level 2 in mode 1 uses the key "LevelBest2OffMode1", spelled differently from the star
		// keys.
		PlayerPrefs.SetInt("LevelBest" + level + "OffMode" + mode, levelBest);
	}
	
	public static int GetLevelBest(int level, int mode){
		return PlayerPrefs.GetInt("LevelBest" + level + "OffMode" + mode);
	}
	
	
	public static bool IsNeverRate(){
		if(PlayerPrefs.GetString("IsNeverRate")=="true"){
			return true;
		}
		else{
			return false;
		}
	}
	
	public static void SetNeverRate(){
		PlayerPrefs.SetString("IsNeverRate","true");
	}
	
	public static bool IsRated(){
		if(PlayerPrefs.GetString("IsRated")=="true"){
			return true;
		}
		else{
			return false;
		}
	}
	
	public static void SetIsRated(){
		PlayerPrefs.SetString("IsRated","true");
	}
	
	/// <summary>
	/// An unset value of 0 comes back as -1, so callers never receive 0.
	/// </summary>
	public static int SteeringPos(){
		if(PlayerPrefs.GetInt("SteeringPos")== 0) return -1;
		return PlayerPrefs.GetInt("SteeringPos");
	}
	
	public static void ChangeSteeringTo(int val){
		PlayerPrefs.SetInt("SteeringPos", val);
	}
	
	public static int GetCoins(){
		return PlayerPrefs.GetInt("Coins");
	}
	
	public static void SetCoins(int coins){
		PlayerPrefs.SetInt("Coins", coins);
	}
	
	public static int GetCurrentLevelStar(int levelNo, int mode){
		return PlayerPrefs.GetInt("CurrentLevelStar" + levelNo + "OfMode" + mode);
	}
	
	public static void SetCurrentLevelStar(int levelNo,int noOfStar, int mode){
		PlayerPrefs.SetInt("CurrentLevelStar" + levelNo + "OfMode" + mode, noOfStar);	
	}
	

	public static bool IsLevelUnlock(int levelNo, int mode){
		// Level 1 and below are always unlocked, whatever is stored.
		if(levelNo<=1) return true;
		if(PlayerPrefs.GetString("IsLevelUnlock" + levelNo + "OfMode" + mode)== "true"){
			return true;
		}
		else{
			return false;
		}
	}
	
	public static void UnlockLevel(int levelNo, int mode){
		PlayerPrefs.SetString("IsLevelUnlock" + levelNo + "OfMode" + mode, "true");
	}

	
	public static bool IsVehicleUnlock(int vehicleNo, int mode){
		if(vehicleNo<=1) return true;
		if ( PlayerPrefs.GetString("IsVehicleUnlock" + vehicleNo + "OfMode" + mode) == "true"){
			return true;
		} else {
			return false;
		}
	}

	
	/// <summary>
	/// Index and type join with no separator, so 1 and "Coins" give "WatchNTypeOf1Coins".
	/// </summary>
	public static int AlreadyWatchVideo(int ofIndex, string typeOfReward){
		return PlayerPrefs.GetInt("WatchNTypeOf"+ ofIndex + typeOfReward);
	}
	
	public static void SetAlreadyWatchVideo(int ofIndex, int count, string typeOfReward){
		PlayerPrefs.SetInt("WatchNTypeOf"+ ofIndex + typeOfReward, count);
	}
	
	public static void UnLockVehicle(int vehicleNo, int mode){
		PlayerPrefs.SetString("IsVehicleUnlock" + vehicleNo + "OfMode" + mode , "true");
	}
	
	void Start () {
		
	}
	
	public static string GetComeFrom(){
		return PlayerPrefs.GetString("ComeFrom");
	}
	
	public static void SetComeFrom(string val){
		PlayerPrefs.SetString("ComeFrom",val);
	}
	
	public static void SetLevel(int no){
		PlayerPrefs.SetInt("Level", no);
	}
	
	public static int GetLevel(){
		// An unset level of 0 comes back as 1.
		if(PlayerPrefs.GetInt("Level")== 0) return 1;
		return PlayerPrefs.GetInt("Level");
	}
	
	public static void SetVehicleNo(int no){
		PlayerPrefs.SetInt("Vehicle", no);
	}
	
	public static int GetVehicleNo(){
		// An unset vehicle of 0 comes back as 1.
		if(PlayerPrefs.GetInt("Vehicle")== 0) return 1;
		return PlayerPrefs.GetInt("Vehicle");
	}
	
	
	void Update () {
		
	}
}
