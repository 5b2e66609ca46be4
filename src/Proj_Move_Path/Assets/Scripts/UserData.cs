/*
 * Keeps player progress, currency, item counts and sound settings behind one shared instance. Most
 * properties read or write PlayerPrefs on every access, so values persist between runs and nothing
 * is cached here. Costs, the level cap and the share reward live only in fields and reset each
 * run. Per-level scores and stars are each saved as one '|'-joined string, which isOpenLevel reads
 * back to decide unlocking.
 */
using UnityEngine;

public class UserData  {
	private string goldNumStr="goldNum";
	private string sliverNumStr="sliverNum";
	private string gemNumStr="gemNum";


	
	private string sameAsNumStr="sameAsNum";
	private string dyeNumStr="dyeNum";
	private string eliminateNumStr="eliminateNum";
	private string boomNumStr="boomNum";

	private string stepNumStr="stepNum";
	private string pointDecreaseNumStr="pointDecreaseNum";
	private string freezeNumStr="freezeNum";
	private string timerNumStr="timerNum";

	private string normalLineNumStr="normalLineNum";
	private string reflexLineNumStr="reflexLineNum";

	private string hammerNumStr="hammerNum";


	
	private string levelScoreStr="levelScore";
	private string levelStarStr="levelStar";
	private string levelStarSumStr="levelStarSum";
	private string levelHighScoreStr="levelHighScore";
	
	private string effectSoundStr="effectSound";
	private string musicSoundStr="musicSound";
	
	
	private int normalLineCost=7800, pointDecreaseCost = 36000,timerCost=10000,stepCost=10000,freezeCost=10000;
	

	/// <summary>
	/// Level count; it sets the length of arrays the level getters return and how many entries the
	/// setters write.
	/// </summary>
	private int guanQiaMaxNum = 90;
	
	private int shareMoney = 100;
	

	
	/// <summary>
	/// Uses -1 as a missing-key marker so effect and music sound start at 1 on first launch, while
	/// an explicitly saved 0 is kept.
	/// </summary>
	private UserData(){
		if(PlayerPrefs.GetInt(effectSoundStr,-1)==-1){
			PlayerPrefs.SetInt(effectSoundStr,1);
		}				
		if(PlayerPrefs.GetInt(musicSoundStr,-1)==-1){
			PlayerPrefs.SetInt(musicSoundStr,1);
		}
	}
	
	/// <summary>
	/// Built by the static initializer before first use, so the sound defaults are written before
	/// any property is read.
	/// </summary>
	private static UserData ud = new UserData();
	public static UserData getInstance(){		
		return ud;
	}

	

	public int LevelHighScore{
		get{return PlayerPrefs.GetInt(levelHighScoreStr,0);}
		set{PlayerPrefs.SetInt(levelHighScoreStr,value);}
	}
	
	

	/****for goods number from here**/	
	public int GoldNum{
		get{return PlayerPrefs.GetInt(goldNumStr,0);}
		set{PlayerPrefs.SetInt(goldNumStr,value);}
	}
	public int SliverNum{
		get{return PlayerPrefs.GetInt(sliverNumStr,0);}
		set{PlayerPrefs.SetInt(sliverNumStr,value);}
	}
	public int GemNum{
		get{return PlayerPrefs.GetInt(gemNumStr,0);}
		set{PlayerPrefs.SetInt(gemNumStr,value);}
	}
	
	/**consumables***/
	
	


	public int SameAsNum{
		get{return PlayerPrefs.GetInt(sameAsNumStr,0);}
		set{PlayerPrefs.SetInt(sameAsNumStr,value);}
	}	
	public int DyeNum{
		get{return PlayerPrefs.GetInt(dyeNumStr,0);}
		set{PlayerPrefs.SetInt(dyeNumStr,value);}
	}
	public int EliminateNum{
		get{return PlayerPrefs.GetInt(eliminateNumStr,0);}
		set{PlayerPrefs.SetInt(eliminateNumStr,value);}
	}
	public int BoomNum{
		get{return PlayerPrefs.GetInt(boomNumStr,0);}
		set{PlayerPrefs.SetInt(boomNumStr,value);}
	}

	public int StepNum{
		get{return PlayerPrefs.GetInt(stepNumStr,0);}
		set{PlayerPrefs.SetInt(stepNumStr,value);}
	}
	public int NormalLineNum{
		get{return PlayerPrefs.GetInt(normalLineNumStr,0);}
		set{PlayerPrefs.SetInt(normalLineNumStr,value);}
	}
	public int ReflexLineNum{
		get{return PlayerPrefs.GetInt(reflexLineNumStr,0);}
		set{PlayerPrefs.SetInt(reflexLineNumStr,value);}
	}
	public int HammerNum{
		get{return PlayerPrefs.GetInt(hammerNumStr,0);}
		set{PlayerPrefs.SetInt(hammerNumStr,value);}
	}
	
	public int PointDecreaseNum{
		get{return PlayerPrefs.GetInt(pointDecreaseNumStr,0);}
		set{PlayerPrefs.SetInt(pointDecreaseNumStr,value);}
	}
	public int FreezeNum{
		get{return PlayerPrefs.GetInt(freezeNumStr,0);}
		set{PlayerPrefs.SetInt(freezeNumStr,value);}
	}
	public int TimerNum{
		get{return PlayerPrefs.GetInt(timerNumStr,0);}
		set{PlayerPrefs.SetInt(timerNumStr,value);}
	}	
	
	
	/// <summary>
	/// The 0 default here only applies if the key is deleted after construction, because the
	/// constructor seeds it to 1.
	/// </summary>
	public int EffectSound{
		get{return PlayerPrefs.GetInt(effectSoundStr,0);}
		set{PlayerPrefs.SetInt(effectSoundStr,value);}
	}
	public int MusicSound{
		get{return PlayerPrefs.GetInt(musicSoundStr,0);}
		set{PlayerPrefs.SetInt(musicSoundStr,value);}
	}


	public int GuanQiaMaxNum{
		get{return guanQiaMaxNum;}
		set{guanQiaMaxNum = value;}
	}
	
	public int NormalLineCost{
		get{return normalLineCost;}
		set{normalLineCost = value;}
	}
	public int TimerCost{
		get{return timerCost;}
		set{timerCost = value;}
	}
	public int PointDecreaseCost{
		get{return pointDecreaseCost;}
		set{pointDecreaseCost = value;}
	}
	public int FreezeCost{
		get{return freezeCost;}
		set{freezeCost = value;}
	}
	public int StepCost{
		get{return stepCost;}
		set{stepCost = value;}
	}
	
	public int LevelStarSum{
		get{return PlayerPrefs.GetInt(levelStarSumStr,0);}
		set{PlayerPrefs.SetInt(levelStarSumStr,value);}
	}

	
	public int ShareMoney{
		get{return shareMoney;}
		set{shareMoney = value;}
	}
	

	
	
	
	
	/// <summary>
	/// Each get parses the saved string into a fresh array, so editing the result changes nothing
	/// until the whole array is assigned back.
	/// </summary>
	public int[] LevelScoreArray{
		get{
			// A stored "0" means nothing was saved and yields an empty array, not one sized to the
			// level count.
			string lastLevelScore=PlayerPrefs.GetString(levelScoreStr,"0");
			if(!lastLevelScore.Equals("0")){
				// Entries past the parsed count stay 0; with 90 levels, "5|-1" gives 5, -1, then
				// 88 zeros. A non-numeric entry makes int.Parse throw.
				int[] returnScore=new int[guanQiaMaxNum];
				string[] finalScore=lastLevelScore.Split('|');
				for(int i=0;i<finalScore.Length;i++)
				{
					returnScore[i]=int.Parse(finalScore[i]);
				}
				return returnScore;
			}
			return new int[0];
			
		}
		set{			
			// Writes exactly guanQiaMaxNum values, so value needs at least that many elements;
			// with 3 levels, {10,20,30} becomes "10|20|30".
			string str = string.Empty;
			for(int i=0;i<guanQiaMaxNum;i++)
			{
				if(i!=guanQiaMaxNum-1)
				{
					str+=value[i].ToString()+"|";
				}else{
					str+=value[i].ToString();
				}
				
			}
			PlayerPrefs.SetString(levelScoreStr,str);
		}
	}
	
	public int[] LevelStarArray{
		get{
			
			
			// Same format and empty-on-"0" rule as LevelScoreArray, under its own key.
			string lastLevelScore=PlayerPrefs.GetString(levelStarStr,"0");
			if(!lastLevelScore.Equals("0")){
				int[] returnScore=new int[guanQiaMaxNum];
				string[] finalScore=lastLevelScore.Split('|');
				for(int i=0;i<finalScore.Length;i++)
				{
					returnScore[i]=int.Parse(finalScore[i]);
				}
				return returnScore;
			}
			return new int[0];
		}
		set{			
			string str = string.Empty;
			for(int i=0;i<guanQiaMaxNum;i++)
			{
				if(i!=guanQiaMaxNum-1)
				{
					str+=value[i].ToString()+"|";
				}else{
					str+=value[i].ToString();
				}
				
			}
			PlayerPrefs.SetString(levelStarStr,str);
		}
	}
	
		
	/// <summary>
	/// lv is 1-based. Within the cap a level is open when its saved score is 0 or more, so a
	/// negative score marks it locked; past the cap, for example lv 91 with 90 levels, it is open
	/// when the last level has at least one star.
	/// </summary>
	public bool isOpenLevel(int lv){
		if(lv<=guanQiaMaxNum){
			if(LevelScoreArray[lv-1]>=0){
				return true;
			}
			return false;
			
		}else{
			if(LevelStarArray[guanQiaMaxNum-1]>=1){
				return true;
			}
			return false;
		}
	}
	
}
