using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Ionic.Zip;

public class MagmaMenu : MonoBehaviour
{
	private static MagmaMenu instance = null;
	public static MagmaMenu I
	{
		get	{ return instance; }
	}

	public const int DIFF_EASY = 0;
	public const int DIFF_MEDIUM = 1;
	public const int DIFF_HARD = 2;
	
	public const int MODE_CLASSIC = 0;
	public const int MODE_FAST = 1;
	public const int MODE_BLIND = 2;
	public const int MODE_TWO_PLAYERS = 3;
	public const int MODE_FREE = 4;
	
	public int difficulty;
	public int mode;
	
	private bool isMenu;
	private bool isIG;

	public Persistant_bool first_game;
	
	private Slideshow ss_privateZone;
	private Slideshow ss_shop;
	private Slideshow ss_shopAll;

	public bool canClick = true;
	private bool isPlayingVideo = false;

	private ButtonSprite googleplus, googleplusDC;

	private string CurrentDifficultyModeInfo()
	{
		string info = string.Empty;
		switch(difficulty)
		{
		default:
			info += "UnknownDifficulty";
			break;
		case MagmaMenu.DIFF_EASY:
			info += "Easy";
			break;
		case MagmaMenu.DIFF_MEDIUM:
			info += "Medium";
			break;
		case MagmaMenu.DIFF_HARD:
			info += "Hard";
			break;
		}
		info += "/";
		switch(mode)
		{
		default:
			info += "UnknownMode";
			break;
		case MagmaMenu.MODE_CLASSIC:
			info += "Classic";
			break;
		case MagmaMenu.MODE_FAST:
			info += "Fast";
			break;
		case MagmaMenu.MODE_BLIND:
			info += "Blind";
			break;
		case MagmaMenu.MODE_TWO_PLAYERS:
			info += "TwoPlayers";
			break;
		case MagmaMenu.MODE_FREE:
			info += "Free";
			break;
		}
		return info;
	}

	private void SetDifficultyMode()
	{
		{
			if(Pref.I.Tuto.Value) { DDOL_Mode.Instance.lastDiffBeforeTuto = DDOL_Mode.Instance.difficultyID; DDOL_Mode.Instance.lastModeBeforeTuto = DDOL_Mode.Instance.modeID; }
			DDOL_Mode.Instance.difficultyID = difficulty;
			DDOL_Mode.Instance.modeID = mode;

			switch(difficulty)
			{
			case MagmaMenu.DIFF_EASY:
				DDOL_Mode.Instance.target_nb = 8;
				DDOL_Mode.Instance.zoom_x = 2f;
				break;
			case MagmaMenu.DIFF_MEDIUM:
				DDOL_Mode.Instance.target_nb = 6;
				DDOL_Mode.Instance.zoom_x = 1.8f;
				break;
			case MagmaMenu.DIFF_HARD:
				DDOL_Mode.Instance.target_nb = 4;
				DDOL_Mode.Instance.zoom_x = 1.6f;
				break;
			}

			switch(mode)
			{
			case MagmaMenu.MODE_CLASSIC:
				DDOL_Mode.Instance.mode = new Mode_Classic();
				break;
			case MagmaMenu.MODE_FAST:
				DDOL_Mode.Instance.mode = new Mode_Fast();
				break;
			case MagmaMenu.MODE_BLIND:
				DDOL_Mode.Instance.mode = new Mode_Blind();
				break;
			case MagmaMenu.MODE_TWO_PLAYERS:
				DDOL_Mode.Instance.mode = new Mode_TwoPlayers();
				break;
			case MagmaMenu.MODE_FREE:
				DDOL_Mode.Instance.mode = new Mode_Free();
				break;
			}

			if(isIG)
			{
				InGame.I.target_nb = DDOL_Mode.Instance.target_nb;
				InGame.I.mode = DDOL_Mode.Instance.mode;
				InGame.I.zoom_x = DDOL_Mode.Instance.zoom_x;
			}
		}
		
		if(!isMenu && !isIG)
		{
			switch(difficulty)
			{
			case MagmaMenu.DIFF_EASY:
				InGame.I.target_nb = 8;
				InGame.I.zoom_x = 2f;
				break;
			case MagmaMenu.DIFF_MEDIUM:
				InGame.I.target_nb = 6;
				InGame.I.zoom_x = 1.8f;
				break;
			case MagmaMenu.DIFF_HARD:
				InGame.I.target_nb = 4;
				InGame.I.zoom_x = 1.6f;
				break;
			}
			
			switch(mode)
			{
			case MagmaMenu.MODE_CLASSIC:
				InGame.I.mode = new Mode_Classic();
				break;
			case MagmaMenu.MODE_FAST:
				InGame.I.mode = new Mode_Fast();
				break;
			case MagmaMenu.MODE_BLIND:
				InGame.I.mode = new Mode_Blind();
				break;
			case MagmaMenu.MODE_TWO_PLAYERS:
				InGame.I.mode = new Mode_TwoPlayers();
				break;
			case MagmaMenu.MODE_FREE:
				InGame.I.mode = new Mode_Free();
				break;
			}
		}
	}

	public void CheckModeDiff()
	{
		mode = Main.mode.Get<ModeScreen>().mode.selection;
		difficulty = Main.mode.Get<ModeScreen>().diff.selection;
		SetDifficultyMode();
	}

	void Awake()
	{
		if(instance != null && instance != this)
		{
			Destroy(this);
			Destroy(this.gameObject);
			return;
		}
		
		instance = this;

		isMenu = Automata.I.isMenu;
		isIG = Automata.I.isIG;
	}

	void Start()
	{
		D.track("Home/Start");
		IEnumerator start = DoStart();

		if(Automata.I.isMenu) 
			PluginScript.Instance.showPromo();

		GameObject mainObj = GameObject.Find("/Main");
		
		GameObject[] lbl_coins = mainObj.FindAll("LBL Coins").ToArray();
		GameObject[] lbl_credit = mainObj.FindAll("lbl_credit").ToArray();

		int coins = Pref.I.Money.Value;
		foreach(GameObject go in lbl_coins)
			go.Get<UILabel>().text = coins+" coins";
		foreach(GameObject go in lbl_credit)
			go.Get<UILabel>().text = coins+string.Empty;
		
		while(start.MoveNext());

		if(isMenu && !isIG)
		{
			ss_privateZone = GameObject.Find("Panel My Images").GetComponent<Slideshow>();
			ss_shop = GameObject.Find("Slideshow").GetComponent<Slideshow>();
			if(!CheckAmazon.is_Amazon && PluginScript.Instance.inApp) ss_shopAll = GameObject.Find("Slideshow Pack").GetComponent<Slideshow>();

			if(!CheckAmazon.is_Amazon)
			{
				googleplus = GameObject.Find("BTN Google+").GetComponent<ButtonSprite>();
				googleplus.state = ButtonSprite.S.UNUSABLE;
				if(GameObject.Find("BTN Google+ DC"))
					googleplusDC = GameObject.Find("BTN Google+ DC").GetComponent<ButtonSprite>();
			}
		}
		if(isIG && !isMenu)
		{
			difficulty = DDOL_Mode.Instance.difficultyID;
			mode = DDOL_Mode.Instance.modeID;
		}
	}

	IEnumerator DoStart()
	{
		// CHECK IF NOT MENU OR ISIG IS SUPPOSED TO BE MENU/IG
		if(Application.loadedLevelName == "Menu" && !isMenu) { isMenu = true; isIG = false; }
		if(Application.loadedLevelName == "IG" && !isIG) { isMenu = false; isIG = true; }

		first_game = Memory.Get("first_game_ever", true);
		
		// CHECK IF FIRST GAME EVER
		if(isMenu || (!isMenu && !isIG))
		{
			if(first_game.Value || Pref.I.Tuto.Value)
			{
				if(Automata.I.homeButtons.Length > 0)
					foreach(GameObject btn in Automata.I.homeButtons)
						if(btn.name.Contains("lbl"))
							btn.GetComponent<PSD_Layer>().is_visible = false;
						else
							btn.GetComponent<ButtonSprite>().initial_state = ButtonSprite.S.UNUSABLE;
			}
			else
			{
				if(Automata.I.homeButtons.Length > 0)
					foreach(GameObject btn in Automata.I.homeButtons)
						if(btn.name.Contains("lbl"))
							btn.GetComponent<PSD_Layer>().is_visible = true;
						else
							btn.GetComponent<ButtonSprite>().initial_state = ButtonSprite.S.INACTIVE;
			}
		}
		

		// GO PLAY BUTTON, CHOOSE A MODE AND DIFFICULTY
		if(isMenu || (!isMenu && !isIG))
		{
			Extend_MonoBehaviour.OnClick("BTN Go Play", "g", MakeSound.I.sfx_menu_havefun, false, () => {
				CheckModeDiff();
				D.track("Mode/Play/"+CurrentDifficultyModeInfo());
				Pictures.hack_force_level = -1;
				Pictures.is_replay = false;
				if(!isMenu && !isIG) InGame.I.NewGame();
				if(isMenu) SaveObjects.I.goOut();
			});
		
			this.Find<Choose>("Choose Difficulty").OnSelect += (int d) => { difficulty = d; };
			this.Find<Choose>("Choose Mode").OnSelect += (int d) => { mode = d; };
			
			yield return 0;

			
			// PLAY BUTTON
			Extend_MonoBehaviour.OnClick("BTN Play", "c", MakeSound.I.sfx_menu_start, () => {
				if(!first_game.Value && !Pref.I.Tuto.Value)
				{
					CheckModeDiff();
					D.track("Home/Play");
					Automata.I.Show(Main.mode);
				}
				else
				{
					if(Pref.I.introPlayed.Value)
					{
						difficulty = DIFF_EASY;
						mode = MODE_FREE;
						SetDifficultyMode();
					}

					if(DDOL_Background.Instance.homeAnim.Length > 0)
						foreach(GameObject go in DDOL_Background.Instance.homeAnim)
							go.SetActive(false);
					DDOL_Background.Instance.s_homeAnim.Stop();
				
					if(!isMenu && !isIG) InGame.I.NewGame();
					if(isMenu) SaveObjects.I.goOut();
				}
			});
			yield return 0;
			
			
			// CURRENT PICTURE PLAY BUTTON
			Extend_MonoBehaviour.OnClick("BTN Play Current", null, MakeSound.I.sfx_menu_havefun, () => {
				CheckModeDiff();

				Slideshow childPrivateZone = Main.private_zone.Find<Slideshow>("Panel My Images");
				HasIndex hi = childPrivateZone.children[childPrivateZone.current].gameObject.Get<HasIndex>();
				Pictures.hack_force_level = hi.index;
				Pictures.is_replay = false;
				if(!isMenu && !isIG) InGame.I.NewGame();
				if(isMenu) SaveObjects.I.goOut();
			});
			yield return 0;
		}

		// RETRY BUTTON
		if(isIG || (!isMenu && !isIG))
		{
			Extend_MonoBehaviour.OnClick("BTN Retry Game", "c", MakeSound.I.sfx_menu_havefun, () => {
				Pictures.is_replay = true;
				Pictures.hack_force_level = Pictures.previous_index;
				InGame.I.NewGame();
			});
			yield return 0;
		}


		// PRIVATE ZONE BUTTON 
		if(isMenu || (!isMenu && !isIG))
		{
			Extend_MonoBehaviour.OnClick("BTN Private Zone", "z", MakeSound.I.sfx_menu_nextpage, () => {
				
				// SLIDESHOW
				if(ss_privateZone == null)
					ss_privateZone = DDOL_PrivateZone.Instance.slideshow;
				if(isMenu && !isIG && ss_privateZone.current == -1)
					ss_privateZone.InstantRefresh();
	
				// ALERT LVL AVAILABLE
				PSD_Layer alert = Main.private_zone.Find<PSD_Layer>("goodjob_icn_alert");
				bool is_available = true;
				foreach(Picture p in Pictures.Items)
				{
					if(!p.available.Value)
					{
						is_available = false;
					}
				}
				
				if(Pref.I.Money.Value >= CloudManager.Instance.shopPrice && !is_available)
				{
					alert.is_visible = true;
				}
				else
				{
					alert.is_visible = false;
				}
				
				Automata.I.Show(Main.private_zone);
			});
			yield return 0;
		}

		
		// SHOP BUTTON
		Extend_MonoBehaviour.OnClick("BTN Shop", "s", MakeSound.I.sfx_menu_nextpage, () => {
			if(isMenu || (!isMenu && !isIG))
			{
				if(isMenu && !isIG && ss_shop.current == -1)
					ss_shop.InstantRefresh();
				if(!CheckAmazon.is_Amazon && PluginScript.Instance.inApp && isMenu && !isIG && ss_shopAll.current == -1)
					ss_shopAll.InstantRefresh();
				Automata.I.Show(Main.shop);
			}
			
			else if(isIG)
			{
				if(Pref.I.Tuto.Value)
				{
					Pref.I.Tuto.Value = false;
					DDOL_Mode.Instance.difficultyID = DDOL_Mode.Instance.lastDiffBeforeTuto;
					DDOL_Mode.Instance.modeID = DDOL_Mode.Instance.lastModeBeforeTuto;
				}
				if(MakeSound.I.sfx_ingame_coins_loop.isPlaying)
					MakeSound.I.sfx_ingame_coins_loop.Stop();
				SaveObjects.I.goOut();
				SaveObjects.I.goShop = true;	
			}
		});
		yield return 0;

		// BUY MORE COINS BUTTON

		Extend_MonoBehaviour.OnClick("BTN Buy More Coins", "s", MakeSound.I.sfx_menu_nextpage, () => {
			if(isMenu || (!isMenu && !isIG))
				Automata.I.ShowPopup(Main.add_coins);
		});

		yield return 0;
	
	
		// NEXT GAME BUTTON
		if(isIG || (!isMenu && !isIG))
		{
			Extend_MonoBehaviour.OnClick("BTN Next Game", "n", MakeSound.I.sfx_menu_nextpage, () => {
				if(Pref.I.Tuto.Value)
				{
					Pref.I.Tuto.Value = false;
					SuckLess.Get<ModeScreen>(Main.mode).mode.selection = DDOL_Mode.Instance.lastModeBeforeTuto;
					SuckLess.Get<ModeScreen>(Main.mode).diff.selection = DDOL_Mode.Instance.lastDiffBeforeTuto;
				}
				
				if(Pref.I.introPlayed.Value)
				{
					CheckModeDiff();
					InGame.I.ContinueGame();
				}
				else
				{
					if(MakeSound.I.sfx_ingame_coins_loop.isPlaying) MakeSound.I.sfx_ingame_coins_loop.Stop();
					SaveObjects.I.goOut();
					Pref.I.introPlayed.Value = true;
				}
			});				
			yield return 0;

			Extend_MonoBehaviour.OnClick("BTN New Game", "N", MakeSound.I.sfx_menu_nextpage, () => {
				InGame.I.NewGame();
			});
			yield return 0;
		}

	
		// BACK BUTTON
		if(isMenu || (!isMenu && !isIG))
		{
			Extend_MonoBehaviour.OnClick("BTN Back", null, MakeSound.I.sfx_menu_back, () => {
				if(Main.daily_reward.activeSelf && GetComponent<DailyReward>().firstDaily)
				{
					if(!Pref.I.TutoShop.Value || (Pref.I.TutoShop.Value && (CloudManager.Instance.shopPrice != Pref.firstPrice || Pref.I.Money.Value + DailyReward.values[0] < CloudManager.Instance.shopPrice)))
					{
						Automata.I.OnBack();
						GetComponent<DailyReward>().firstDaily = false;

						if(Pref.I.TutoShop.Value)
						{
							Pref.I.TutoShop.Value = false;
							CloudManager.Instance.saveData();
						}
					}
					else
						Automata.I.Show(Main.shop);
				}
				else if(Main.shop.activeSelf && GetComponent<DailyReward>().firstDaily)
					Main.shop.GetComponent<Shop>().TutoState(4);
				else
					Automata.I.OnBack();
			});


			Extend_MonoBehaviour.OnClick("BTN Thanks", null, MakeSound.I.sfx_menu_back, () => {
				if(!Pref.I.TutoShop.Value || (Pref.I.TutoShop.Value && (CloudManager.Instance.shopPrice != Pref.firstPrice || Pref.I.Money.Value + DailyReward.values[0] < CloudManager.Instance.shopPrice)))
				{
					Automata.I.OnBack();
					GetComponent<DailyReward>().firstDaily = false;
					
					if(Pref.I.TutoShop.Value)
					{
						Pref.I.TutoShop.Value = false;
						CloudManager.Instance.saveData();
					}
				}
				else
					Automata.I.Show(Main.shop);
			});
			yield return 0;
		}


		// CONTINUE BUTTON
		if(isIG || (!isMenu && !isIG))
		{
			Extend_MonoBehaviour.OnClick("BTN Continue", () => {
				if(!InGame.I.MakeAnim(false)) return;
				Automata.I.ClosePopup();
			});
			yield return 0;
		}
	
		
		// QUIT BUTTON
		if(isMenu || (!isMenu && !isIG))
		{
			Extend_MonoBehaviour.OnClick("BTN Quit", null, MakeSound.I.sfx_menu_nextpage, () => {
				StartCoroutine(delay_buttonAction(D.Quit, MakeSound.I.sfx_menu_nextpage.clip.length));
			});
			yield return 0;
		}

		// PAUSE -> HOME BUTTON
		if(isIG || (!isMenu && !isIG))
		{
			Extend_MonoBehaviour.OnClick("BTN Pause Home", null, MakeSound.I.sfx_menu_back, () => {
				if(isMenu || (!isMenu && !isIG))
				{
					Automata.I.Show(Main.home);
				}
				else if(isIG)
				{
					if(Pref.I.Tuto.Value)
					{
						Pref.I.Tuto.Value = false;
						DDOL_Mode.Instance.difficultyID = DDOL_Mode.Instance.lastDiffBeforeTuto;
						DDOL_Mode.Instance.modeID = DDOL_Mode.Instance.lastModeBeforeTuto;
					}
					
					if(MakeSound.I.sfx_ingame_coins_loop.isPlaying) MakeSound.I.sfx_ingame_coins_loop.Stop();
					SaveObjects.I.goOut();
				}
			});
			yield return 0;
		}
		
		// HOME BUTTON
		if(isIG || (!isMenu && !isIG))
		{
			Extend_MonoBehaviour.OnClick("BTN Home", null, MakeSound.I.sfx_menu_back, () => {
				if(isMenu || (!isMenu && !isIG))
				{
					Automata.I.Show(Main.home);
				}
				else if(isIG)
				{
					if(MakeSound.I.sfx_ingame_coins_loop.isPlaying) MakeSound.I.sfx_ingame_coins_loop.Stop();
					SaveObjects.I.goOut();
					if(Pref.I.Tuto.Value)
					{
						Pref.I.Tuto.Value = false;
						DDOL_Mode.Instance.difficultyID = DDOL_Mode.Instance.lastDiffBeforeTuto;
						DDOL_Mode.Instance.modeID = DDOL_Mode.Instance.lastModeBeforeTuto;
					}

					if(!Pref.I.introPlayed.Value)
						Pref.I.introPlayed.Value = true;
				}
			});
			yield return 0;
		}
		
		// PAUSE BUTTON
		if(isIG || (!isMenu && !isIG))
		{
			Extend_MonoBehaviour.OnClick("BTN Pause", "p", MakeSound.I.sfx_menu_back, () => {
				if(InGame.I.NotPlaying) return;
				if(!InGame.I.MakeAnim(true)) return;
				HUD.I.HideSelf(true);
				Automata.I.ShowPopup(Main.pause);
				DDOL_Pause.Instance.btnHome.state = Pref.I.introPlayed.Value ? ButtonSprite.S.INACTIVE : ButtonSprite.S.UNUSABLE;
			});
			yield return 0;
		}

		
		// SETTINGS BUTTON
		if(isMenu || (!isMenu && !isIG))
		{
			Extend_MonoBehaviour.OnClick("BTN Settings", null, MakeSound.I.sfx_menu_nextpage, () => {
				Automata.I.Show(Main.settings);
			});
			yield return 0;


			// ABOUT BUTTON
			Extend_MonoBehaviour.OnClick("BTN About", null, MakeSound.I.sfx_menu_nextpage, () => {
				Automata.I.Show(Main.about);
			});
			yield return 0;
			
			Extend_MonoBehaviour.OnClick("BTN Changelog", null, MakeSound.I.sfx_menu_nextpage, () => {
				Automata.I.Show(Main.changelog);
			});
			yield return 0;
			
			// MAGMA NEWS
			if(!CheckAmazon.is_Amazon)
			{
				Extend_MonoBehaviour.OnClick("BTN Magma News", null, MakeSound.I.sfx_menu_nextpage, () => {
					StartCoroutine(delay_buttonAction(D.News, MakeSound.I.sfx_menu_nextpage.clip.length));
				});
				yield return 0;
			}
			
			Extend_MonoBehaviour.OnClick("BTN Video", null, MakeSound.I.sfx_menu_nextpage, () => {
				StartCoroutine(delay_buttonAction(ReplayVideo, MakeSound.I.sfx_menu_nextpage.clip.length));
			});
			yield return 0;
			
			// PRIVACY POLICY BUTTON
			Extend_MonoBehaviour.OnClick("BTN Privacy Policy", null, MakeSound.I.sfx_menu_nextpage, () => {
				StartCoroutine(delay_buttonAction(D.PrivacyPolicy, MakeSound.I.sfx_menu_nextpage.clip.length));
			});
			yield return 0;

			//YOUTUBE BUTTON
			Extend_MonoBehaviour.OnClick("BTN Youtube", null, MakeSound.I.sfx_menu_nextpage, () => {
				Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID/?sub_confirmation=1");
			});
			yield return 0;
		}


		GameObject root = GameObject.Find("/Main"); 
		
		// SOUND BUTTONS
		if(isMenu || (!isMenu && !isIG))
		{
			Extend_MonoBehaviour.OnClick("BTN Sound", null, MakeSound.I.sfx_menu_cutsounds, () => {
				Pref.I.Sound.Value = !Pref.I.Sound.Value;
			});
			ButtonSprite[] sound = root.FindAll<ButtonSprite>("BTN Sound").ToArray();
			Pref.I.Sound.OnChange += (bool v) => {
				foreach(ButtonSprite btn in sound) { if(btn != null) btn.isActive = v; }
			};
			Pref.I.Sound.Refresh();
			
			
			// MUSIC BUTTONS
			Extend_MonoBehaviour.OnClick("BTN Music", null, MakeSound.I.sfx_menu_cutsounds, () => {
				Pref.I.Music.Value = !Pref.I.Music.Value;
			});
			ButtonSprite[] music = root.FindAll<ButtonSprite>("BTN Music").ToArray();
			Pref.I.Music.OnChange += (bool v) => {
				foreach(ButtonSprite btn in music) { if(btn != null) btn.isActive = v; }

				if(Pref.I.Music.Value) { if(Automata.I != null) Automata.I.PlayMusic(Automata.I.currentMusicID); }
				else { if(Automata.I != null) Automata.I.StopMusic(Automata.I.currentMusicID, false); }
			};
			Pref.I.Music.Refresh();
		}


		// GLOBAL SOUND BUTTON
		if(isIG || (!isMenu && !isIG))
		{
			Func<bool> global_sound = () => { return Pref.I.Music.Value || Pref.I.Sound.Value; };
			ButtonSprite[] glob_sounds = root.FindAll<ButtonSprite>("BTN Global Sound").ToArray();
			
			Extend_MonoBehaviour.OnClick("BTN Global Sound", null, MakeSound.I.sfx_menu_cutsounds, () => {
				bool v = ! global_sound();
				Pref.I.Music.Value = v;
				Pref.I.Sound.Value = v;

				if(Pref.I.Music.Value) { if(Automata.I != null) Automata.I.PlayMusic(Automata.I.currentMusicID); }
				else { if(Automata.I != null) Automata.I.StopMusic(Automata.I.currentMusicID, false); }

			});
			Persistant_bool.OnChangeDelegate onchange = (bool x) => { foreach(ButtonSprite btn in glob_sounds) if(btn != null) btn.isActive = ! x; };
			Pref.I.Sound.Do(onchange);
			yield return 0;
		}

		// TUTO BUTTON
		if(isMenu || (!isMenu && !isIG))
		{
			Extend_MonoBehaviour.OnClick("BTN Tuto", "g", MakeSound.I.sfx_menu_havefun, () => {

				Pictures.hack_force_level = -1;
				Pictures.is_replay = false;
				CheckModeDiff();


				Pref.I.Tuto.Value = true;
				CloudManager.Instance.firstGame.val = Pref.I.Tuto.Value;
				Pref.I.Tuto.Refresh();
				
				difficulty = DIFF_EASY;
				mode = MODE_FREE;
				SetDifficultyMode();
				
				if(DDOL_Background.Instance.homeAnim.Length > 0)
					foreach(GameObject go in DDOL_Background.Instance.homeAnim)
						go.SetActive(false);
				
				DDOL_Background.Instance.s_homeAnim.Stop();
				
				if(!isMenu && !isIG) InGame.I.NewGame();
				if(isMenu) SaveObjects.I.goOut();
			});
			yield return 0;
		}
		
		// MONEY
		Reactive_int react_money = new Reactive_int(Pref.I.Money);
		GameObject[] all_lbl_coins = root.FindAll("LBL Coins").ToArray();
		GameObject[] all_lbl_credit = root.FindAll("lbl_credit").ToArray();
		react_money.Do((float coins) => {
			foreach(GameObject go in all_lbl_coins) { go.Get<UILabel>().text = coins+" coins"; }
			foreach(GameObject go in all_lbl_credit) { go.Get<UILabel>().text = coins+string.Empty; }
		});
		yield return 0;
	

		// BUY MORE GAMES BUTTON
		if(isIG || (!isMenu && !isIG))
		{
			if(!CheckAmazon.is_Amazon)
				Extend_MonoBehaviour.OnClick("BTN Other Games", null, MakeSound.I.sfx_menu_nextpage, () => {
					StartCoroutine(delay_buttonAction(D.OtherGames, MakeSound.I.sfx_menu_nextpage.clip.length));
				});
		}

		
		// MORE GAMES BUTTON
		if(isMenu || (!isMenu && !isIG))
		{
			if(!CheckAmazon.is_Amazon)
			{
				Extend_MonoBehaviour.OnClick("BTN More Games", null, MakeSound.I.sfx_menu_nextpage, () => {
					StartCoroutine(delay_buttonAction(D.MoreGames, MakeSound.I.sfx_menu_nextpage.clip.length));
				});
				
				
				// OTHER GAMES BUTTON
				Extend_MonoBehaviour.OnClick("BTN Other Games", null, MakeSound.I.sfx_menu_nextpage, () => {
					StartCoroutine(delay_buttonAction(D.OtherGames, MakeSound.I.sfx_menu_nextpage.clip.length));
				});
			}
		
			Extend_MonoBehaviour.OnClick("BTN AppOfDay", null, MakeSound.I.sfx_menu_nextpage, () => {
				Main.home.Find<OtherGameButton>("Background").OnClickMe();
			});
			
			// SOCIAL BUTTONS
			Extend_MonoBehaviour.OnClick("BTN Facebook", null, MakeSound.I.sfx_menu_nextpage, () => {
				Automata.I.ShowPopup(Main.facebook);
			});
			
			Extend_MonoBehaviour.OnClick("BTN Facebook Oggy", null, MakeSound.I.sfx_menu_nextpage, () => {
				StartCoroutine(delay_buttonAction(D.FacebookOggy, MakeSound.I.sfx_menu_nextpage.clip.length));
			});
			
			Extend_MonoBehaviour.OnClick("BTN Facebook Magma", null, MakeSound.I.sfx_menu_nextpage, () => {
				StartCoroutine(delay_buttonAction(D.FacebookMagma, MakeSound.I.sfx_menu_nextpage.clip.length));
			});
			
			Extend_MonoBehaviour.OnClick("BTN Share", null, MakeSound.I.sfx_menu_nextpage, () => {
				StartCoroutine(delay_buttonAction(D.Share, MakeSound.I.sfx_menu_nextpage.clip.length));
			});
			yield return 0;
		}
		
		
		// SPECIFIC SOCIAL BUTTONS
		if(isMenu || (!isMenu && !isIG))
		{
			if(!CheckAmazon.is_Amazon)
			{
				GameObject gamecenter = GameObject.Find("BTN Game Center");
				GameObject bn_googleplus = GameObject.Find("BTN Google+");
				GameObject bn_googleplusDC = GameObject.Find("BTN Google+ DC");
				GameObject restore_purchase = GameObject.Find("BTN Restore Purchase");
				if(PluginScript.Instance.inApp)
				{
					restore_purchase.OnClick().Run += delegate ()
					{
						D.RestorePurchases();
					};
				}
				yield return 0;
				if(gamecenter != null)
				{
					gamecenter.Get<ButtonSprite>().SelfDestruct();
				}

				
				bn_googleplus.OnClick().Run += delegate ()
				{
					if(CheckAmazon.is_Amazon) return;
					
					Automata.I.ShowPopup(Main.googleplus);
				};

				if(bn_googleplusDC != null)
				{
					bn_googleplusDC.OnClick().Run += delegate ()
					{
						if(CheckAmazon.is_Amazon) return;
						
						Automata.I.ShowPopup(Main.googleplus);
					};
				}
			}
		}	
	}


	private void ReplayVideo()
	{
		isPlayingVideo = true;
		#if (UNITY_WEBPLAYER) || UNITY_EDITOR
		#else
		Handheld.PlayFullScreenMovie("oggy_double.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill);
		#endif
	}

	public IEnumerator delay_buttonAction(Action onFinish, float delay)
	{
		if(canClick)
		{
			StopCoroutine("delay_forceCanClick");
				
			canClick = false;
			StartCoroutine("delay_forceCanClick", 3f);
			
			yield return new WaitForSeconds(delay);
			
			onFinish();
		}
		else
			yield return null;
	}
	
	public IEnumerator delay_forceCanClick(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		canClick = true;
	}


	private void OnApplicationPause(bool pause)
	{
		#if (UNITY_WEBPLAYER) || UNITY_EDITOR
		#else
		if(pause)
		{
			if(isPlayingVideo) D.HideAds();
		}
		else
		{
			if(isPlayingVideo)
			{
				D.ShowAds(0);
				isPlayingVideo = false;
			}
			
			canClick = true;
		}
		#endif
	}
}
