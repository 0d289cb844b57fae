using UnityEngine;

/// <summary>
/// The race menu: focus of its race buttons, the street, ranking, most wanted and boss panels, and
/// the hand-off of a chosen race to the race scene.
/// </summary>
public class RaceMenuBehaviour : MonoBehaviour
{
	public MenuManager menumanager;
	public GameData datamanager;
	public BossRaceSubMenuBehaviour bossracemenu;

	/// <summary>
	/// Every race menu button; the one whose myID is focusedButtonID holds the focus.
	/// </summary>
	public GameButtonBehaviour[] RaceMenuButtons;
	public int focusedButtonID;

	public GameObject Diffi_Score_Prnt;
	public GameObject RankingRaceMenu;
	public GameObject StreetRaceMenu;
	public GameObject BossBattleMenu;
	public UILabel Racesleft;
	public GameObject _0_lvl_hurdle;
	public GameObject _1_lvl_hurdle;
	public GameObject _2_lvl_hurdle;
	public GameObject _3_lvl_hurdle;

	[Header("Ranking")]
	[Space(10)]
	public int StartRanking = 100;
	public UILabel RankingLabel;
	public UILabel[] SeasonsRanking;

	/// <summary>
	/// Focus is shown as GameButtonBehaviour.OnEnable shows it: the focused button breathes and
	/// shows its effect, every other one hides its effect.
	/// </summary>
	public void FocusButton ()
	{
		for (int i = 0; i < RaceMenuButtons.Length; i++)
		{
			GameButtonBehaviour button = RaceMenuButtons [i];
			button.isfocused = button.myID == focusedButtonID;
			if (button.isfocused)
			{
				button.MyParent.GetComponent<Animation> ().Play ("IconBreathAnim");
				button.ButtonFX.SetActive (true);
			}
			else
			{
				button.ButtonFX.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Does what the first tap on the street race button does.
	/// </summary>
	public void StreetRaceMenuFocus ()
	{
		for (int i = 0; i < RaceMenuButtons.Length; i++)
		{
			if (RaceMenuButtons [i].mybutton == GameButtonBehaviour.MyButton.StreetRace)
			{
				focusedButtonID = RaceMenuButtons [i].myID;
			}
		}
		FocusButton ();
		menumanager.MostwantedMenu.SetActive (false);
		menumanager.RankingMenu.SetActive (false);
		menumanager.RaceSubMenu.SetActive (true);
		StreetRaceMenu.SetActive (true);
		SetSeasonsRanking ();
		menumanager.currentmenuindex = MenuIndex.atRaceSubMenu;
	}

	public void ShowFileTimer ()
	{
		menumanager.MostwantedMenu.SetActive (true);
		menumanager.oponentmanager.ShowFileTimer ();
	}

	/// <summary>
	/// Opens the criminals; BackButton's atCriminalMenu case closes them again.
	/// </summary>
	public void ShowMostwantedCriminal ()
	{
		menumanager.MostwantedMenu.SetActive (false);
		menumanager.RaceSubMenu.SetActive (false);
		menumanager.CriminalMenu.SetActive (true);
		menumanager.oponentmanager.isCriminalMenu = true;
		menumanager.oponentmanager.ShowFileTimer ();
		menumanager.currentmenuindex = MenuIndex.atCriminalMenu;
	}

	public void showRankingRaceMenu ()
	{
		RankingLabel.text = "" + ReadRanking (datamanager.PlayerCurrentLevel);
	}

	public void SetSeasonsRanking ()
	{
		for (int i = 0; i < SeasonsRanking.Length; i++)
		{
			SeasonsRanking [i].text = "" + ReadRanking (i + 1);
		}
	}

	/// <summary>
	/// A season with no saved ranking starts at StartRanking; ranking wins lower it.
	/// </summary>
	int ReadRanking (int season)
	{
		string key = "Season_" + season + "_RankingRaceLevel";
		if (!PlayerPrefs.HasKey (key))
		{
			PlayerPrefs.SetInt (key, StartRanking);
		}
		return PlayerPrefs.GetInt (key);
	}

	public void ShowBossRaceMenu ()
	{
		bossracemenu.OponentsSpriteHandler.OponentsSpriteEnabling ();
		bossracemenu.OponentsSpriteHandler.EnableMainOponentAvatar ();
	}

	public void PlayStreetRace ()
	{
		bossracemenu.PlayStreetRace ();
		LoadRace ("StreetRace", datamanager.PlayerCurrentLevel);
	}

	public void PlayRankingRace ()
	{
		bossracemenu.PlayRankingRace ();
		LoadRace ("RankingRace", datamanager.PlayerCurrentLevel);
	}

	/// <summary>
	/// The criminal's id stands for the enemy car of a most wanted race.
	/// </summary>
	public void PlayMostWanted (int id)
	{
		MissionManager.EnemyIndex = id;
		bossracemenu.PlayMostWanted ();
		LoadRace ("MostWanted", datamanager.PlayerCurrentLevel);
	}

	/// <summary>
	/// Hands the race to the race scene through the Loader, as MenuManager.PlayTutorialRace does.
	/// </summary>
	public static void LoadRace (string racetype, int season)
	{
		MissionManager.RaceType = racetype;
		MissionManager.SelectedSeason = season;
		Loading.Level = "Miami_Drag";
		Application.LoadLevel ("Loader");
	}
}
