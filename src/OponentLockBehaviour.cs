/*
 * Drives the boss-race opponent ladder for one level. Enablehandler stores the level and the
 * current opponent index and hides every main avatar, so it must run before the other public
 * methods, which read OponentsLevelSpecification at PlayerCurrentLevel-1. OponentsSpriteEnabling
 * copies five opponent IDs, and for each stage it shows one sprite chosen by ID and sets the lock,
 * pointer and completed markers.
 */
using UnityEngine;

public class OponentLockBehaviour : MonoBehaviour {
	public BossRaceSubMenuBehaviour bossracemenu;
	public MyBossSpecifications[]OponentsLevelSpecification;
	public GameObject[] Stage1_Oponents;
	public GameObject[] Stage2_Oponents;
	public GameObject[] Stage3_Oponents;
	public GameObject[] Stage4_Oponents;
	public GameObject[] Stage5_Oponents;
	public GameObject[] Stage_OponentMainAvatar;
	public GameObject[] Stage_OponentBannerAvatar;
	public GameObject[] Stages_Lock;
	public GameObject[] Stages_Pointer;
	public GameObject[] Stages_Completed;
	public int[]OponentsID;
	public GameObject FightsLevel;
	public int PlayerCurrentLevel;
	public int CurrentOponent;
	
	
	public void Enablehandler(int currentlevel,int currentoponent)
	{
		PlayerCurrentLevel=currentlevel;
		CurrentOponent=currentoponent;
		for (int i=0;i<Stage_OponentMainAvatar.Length;i++) 
		{
			Stage_OponentMainAvatar[i].SetActive(false);
		}
		
		
	}
	
	public void EnableMainOponentAvatar()
	{
		// Levels are 1-based, so level 1 reads entry 0. IDs 1 to 5 map to avatars 0 to 4, and any
		// other ID leaves every avatar hidden.
		int OponentID=OponentsLevelSpecification[PlayerCurrentLevel-1].OponentsID[CurrentOponent];
		switch(OponentID)
		{
		case 1:
			Stage_OponentMainAvatar[0].SetActive(true);
			break;
		case 2:
			Stage_OponentMainAvatar[1].SetActive(true);
			break;
		case 3:
			Stage_OponentMainAvatar[2].SetActive(true);
			break;
		case 4:
			Stage_OponentMainAvatar[3].SetActive(true);
			break;
		case 5:
			Stage_OponentMainAvatar[4].SetActive(true);
			break;
			
		}
		
	}
	
	public void OponentsSpriteEnabling()
	{
		
			// The count is fixed at five, one for each stage array, so OponentsID and each
			// specification need at least five entries.
			for (int i=0; i<5; i++) 
			{
				OponentsID[i]=OponentsLevelSpecification[PlayerCurrentLevel-1].OponentsID[i];

			
				switch(i)
				{
				case 0:
					StageSpritesEnabling(Stage1_Oponents, OponentsID[i]);
					break;
					
					
				case 1:
					StageSpritesEnabling(Stage2_Oponents,OponentsID[i]);
					break;
					
					
				case 2:
					StageSpritesEnabling(Stage3_Oponents, OponentsID[i]);
					break;
					
					
				case 3:
					StageSpritesEnabling(Stage4_Oponents,OponentsID[i]);
					break;
					
					
				case 4:
					StageSpritesEnabling(Stage5_Oponents,OponentsID[i]);
					break;
					
					
				}
				
		
			}
		
	}
	void StageSpritesEnabling(GameObject[] stage_oponents,int OponentID)
	{
		for (int i=0; i<stage_oponents.Length; i++)
		{
			stage_oponents[i].SetActive(false);
		 	Stages_Pointer[i].SetActive(false);
			
			// Opponents after the current one are locked. For example, with CurrentOponent 2,
			// indices 3 and up show a lock.
			if(i>CurrentOponent)
			{
				Stages_Lock[i].SetActive(true);

			}
			else
			{
				Stages_Lock[i].SetActive(false);
			}
			
			if(OponentsLevelSpecification[PlayerCurrentLevel-1].OponenetsBeat[i]==true)
			{
				Stages_Completed[i].SetActive(true);
			}
			else
			{
				Stages_Completed[i].SetActive(false);
			}

		}
		// Every pointer was cleared in the loop, so only the current one is left visible. The ID
		// is 1-based, so ID 3 shows element 2.
		Stages_Pointer[CurrentOponent].SetActive(true);
		stage_oponents[OponentID-1].SetActive(true);
	}
}
