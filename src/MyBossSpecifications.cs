/*
 * Tracks one level's rivals and progress. Awake loads the current rival index and each rival's
 * beaten flag from PlayerPrefs, writing zero-valued keys on first run. OnEnable fills the rival
 * profile arrays from the ten Oponent fields and reads the level's finished flag.
 * DifficulityLevelCalculation compares the player's car score from carsmanager with the current
 * rival's ride level. OponentDefaeted and LevelComplete write progress back. Every key is built
 * from LevelID, so two instances with the same LevelID share saved progress.
 */
using UnityEngine;

public class MyBossSpecifications : MonoBehaviour
{
	
	public CarsManager carsmanager;
	
	
	public int FightIndex;
	
	public Oponent oponent1;
	
	public Oponent oponent2;
	
	public Oponent oponent3;
	
	public Oponent oponent4;
	
	public Oponent oponent5;
	
	public Oponent oponent6;
	
	public Oponent oponent7;
	
	public Oponent oponent8;
	
	public Oponent oponent9;
	
	public Oponent oponent10;
	
	
	public GameData datamanager;
	
	public bool isAmLocked;
	
	public bool isFinished;
	
	public bool isWin;


	
	public int LevelID;
	
	/// <summary>
	/// The Oponents arrays here are indexed by slot 0 to 9 and filled by AssignOponentId.
	/// OponentRidelvl, RaceReward and CarsId are not written in this class.
	/// </summary>
	public int[] OponentsID;

	public string[] OponentsName;

	public string[] OponentsRideName;
	
	public int[] OponentRidelvl;
	
	public int[] OponentsAge;

	public string[] OponentsProfession;

	public string[] OponentsDriveStyle;

	public string[] OponentsStrenght;
			
	public int[] RaceReward;
	
	public int[] CarsId;

	
	public bool[] BossFightsBeat;
	
	public bool isUpgradeReq;
	
	private int PlayerCurrentCarScore;
	
	public int CurrentOponent;
	
	public bool[] OponenetsBeat;
	
	public string[] ChalangeStrings;
	
	/// <summary>
	/// Unity calls Awake before the first OnEnable, so CurrentOponent and OponenetsBeat are already
	/// loaded when this runs. It runs again each time the object is re-enabled.
	/// </summary>
	private void OnEnable()
	{
		
		AssignOponentId(oponent1,0);
		
		AssignOponentId(oponent2,1);
		
		AssignOponentId(oponent3,2);
		
		AssignOponentId(oponent4,3);
		
		AssignOponentId(oponent5,4);
		
		AssignOponentId(oponent6,5);
		
		AssignOponentId(oponent7,6);
		
		AssignOponentId(oponent8,7);
		
		AssignOponentId(oponent9,8);
		
		AssignOponentId(oponent10,9);
		
		if(PlayerPrefs.HasKey("isLevel_"+LevelID+"_finished"))
		{
			if(PlayerPrefs.GetInt("isLevel_"+LevelID+"_finished")==1)
			{
				isFinished = true;
			}
			else
			{
				isFinished = false;
			}
		}
		else
		{
			
			// On first run, this writes 0 so the key exists for later reads.
			PlayerPrefs.SetInt("isLevel_"+LevelID+"_finished",0);
			
			isFinished = false;
		}
	}

	public void LevelComplete()
	{
		PlayerPrefs.SetInt("isLevel_"+LevelID+"_finished",1);
				
		isFinished = true;
	}
	
	
	/// <summary>
	/// Writes the profile for one enum value into slot index. Each array needs at least ten
	/// entries, because index goes up to 9. An enum value with no case leaves that slot as it was.
	/// </summary>
	private void AssignOponentId(Oponent oponent,int index)
	{
		
		switch(oponent)
		{
			case Oponent.BillTiger:
			
				OponentsID[index] = 1;
				OponentsName[index] = "Bill Tiger";
				OponentsAge[index] = 18;
				OponentsProfession[index] = "Gamer";
				OponentsDriveStyle[index]  ="Rash";
				OponentsStrenght[index]="Over Taking";
			
				break;
				  
			case Oponent.BanjyOcean:
				OponentsID[index] = 2; 
				OponentsName[index] = "Benj Ocean";
				OponentsAge[index] = 28;
				OponentsProfession[index] = "Zombie Killer";
				OponentsDriveStyle[index]  ="Rash";
				OponentsStrenght[index]="Drag";
				break;
			case Oponent.MimiAurelia:
				OponentsID[index] = 3; 
				OponentsName[index] = "Mimi Aurelia";
				OponentsAge[index] = 20;
				OponentsProfession[index] = "Computer Engineer";
				OponentsDriveStyle[index]="Drifting";
				OponentsStrenght[index]="Steer";
				break;
			case Oponent.RyoYuuki:
				OponentsID[index] = 4; 
				OponentsName[index] = "Ryo Yuuki";
				OponentsAge[index] = 21;
				OponentsProfession[index] = "Hacker";
				OponentsDriveStyle[index]="Organized";
				OponentsStrenght[index]="Stealth";
				break;
			case Oponent.SamHeshers:
				OponentsID[index] = 5;
				OponentsName[index] = "Sam Heshers";
				OponentsAge[index] = 28;
				OponentsProfession[index] = "Banker";
				OponentsDriveStyle[index]="Organized";
				OponentsStrenght[index]="Speed";
				break;
		}
		
		
		
	}
	
    private void Awake()
	{
		
		if(PlayerPrefs.HasKey("Level_"+LevelID+"_CurrentOponent"))
		{
			CurrentOponent = PlayerPrefs.GetInt("Level_"+LevelID+"_CurrentOponent");
		}
		else
		{
			// This writes the default first and then reads it back, so CurrentOponent starts at 0
			// on a fresh save.
			PlayerPrefs.SetInt("Level_"+LevelID+"_CurrentOponent",0);
			
			CurrentOponent = PlayerPrefs.GetInt("Level_"+LevelID+"_CurrentOponent");
		}
		
		// The loop covers the length of OponenetsBeat, so each rival slot gets its own
		// "_Boss_i_Beated" key.
		for(int i=0;i<OponenetsBeat.Length;i++)
		{	
			if(PlayerPrefs.HasKey("isLevel_"+LevelID+"_Boss_"+i+"_Beated"))
			{
				int beatenFlag = PlayerPrefs.GetInt("isLevel_"+LevelID+"_Boss_"+i+"_Beated");
				
				if(beatenFlag==1)
				{
					OponenetsBeat[i]=true;
				}
				else
				{
					OponenetsBeat[i]=false;
				}

			}
			else
			{
				PlayerPrefs.SetInt("isLevel_"+LevelID+"_Boss_"+i+"_Beated",0);
				
				OponenetsBeat[i]=false;
			}
			
			
		}

	}
	
	
	
	/// <summary>
	/// Returns 0 to 3, where a higher number means a harder race. A player score at or above the
	/// rival car's level gives 0 and needs no upgrade.
	/// </summary>
	public int DifficulityLevelCalculation()
	{
		
		float scorePercent=0;

		int difficulty = 0;
		
		PlayerCurrentCarScore = carsmanager.C_CarScore;
		
		if(PlayerCurrentCarScore>=OponentRidelvl[CurrentOponent])
		{
			difficulty = 0;
			isUpgradeReq = false;
		}
		else
		{
			// Example: a score of 80 against a rival level of 100 gives 80 percent, so difficulty
			// is 2 and an upgrade is required. A score of 90 gives 90 percent, so difficulty is 1.
			scorePercent = ((float)PlayerCurrentCarScore/OponentRidelvl[CurrentOponent])*100f;
			
			// A percent below 1, such as a score of 0, matches no branch. The method then returns
			// 0, and isUpgradeReq keeps its previous value.
			if(scorePercent>=1 && scorePercent<75)
			{
				difficulty = 3;
				
				isUpgradeReq = true;
				
			}else if(scorePercent>=75 && scorePercent<88)
			{
				difficulty = 2;
				isUpgradeReq = true;
				
			}
			else if(scorePercent>=88 && scorePercent<95)
			{
				difficulty = 1;
				
				isUpgradeReq = false;
			}
			else if(scorePercent>=95 && scorePercent<100)
			{
				difficulty = 0;
				
				isUpgradeReq = false;
			}

		}
		
		return difficulty;
		
	}
	


	/// <summary>
	/// Saves the beaten flag for the current slot and advances CurrentOponent in memory only. The
	/// "Level_..._CurrentOponent" key is not updated here.
	/// </summary>
	public void OponentDefaeted()
	{

		
		PlayerPrefs.SetInt("isLevel_"+LevelID+"_Boss_"+CurrentOponent+"_Beated",1);
		OponenetsBeat[CurrentOponent] = true;
		CurrentOponent+=1;
		

	}
}
