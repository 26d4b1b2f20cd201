using UnityEngine;
using System.Collections;

public enum _MenuType{_Main, _Pause, _End}

[RequireComponent (typeof(LayerManager))]

public class GameControl : MonoBehaviour {
	
	public static _GameState gameState;	
	[HideInInspector]
	public static _BonusType BonusAfterDead;
	//****************************
	//* Логические переменные
    //****************************	
	public static bool flag_wave_back = false;
	//****************************
	//* Логические переменные для тестирования
    //****************************	
	public static int debug_start_level_resource;
	public static int debug_old_level_result;
	public static int debug_new_level_result;
	//****************************
	//* Логические переменные для бонусов
	//****************************
	public static int n_inc_counter_dis_tower = 0;
	//****************************
	public static int StateIndicator;	
	//****************************
	public static void ThreeWavesBack(bool flag_restart = false)
	{
		if(!flag_restart)
		{
			BuildManager.OpenSettingsBackup(gameControl.currentWave - 4);		
			BuildManager.OpenTowersBackup(gameControl.currentWave - 4);
			if (SpawnManager.GetCurrentWave() < 3)
			{
				SpawnManager.SetCurrentWave(0);			
				gameControl.currentWave = 0;
				for(int i = 0; i < gameControl.array_waves.Length; i++)
				{
					gameControl.array_waves[i] = false;
				}				
			}
			else
			{
				SpawnManager.SetCurrentWave(SpawnManager.GetCurrentWave() - 3);
				for(int i = 0; i < gameControl.array_waves.Length; i++)
				{
					if(i == gameControl.currentWave)
					{
						gameControl.array_waves[i] = false;
						gameControl.array_waves[i-1] = false;
						gameControl.array_waves[i-2] = false;
						gameControl.array_waves[i-3] = false;
						break;
					}
				}
				gameControl.currentWave -= 3;
			}
		}
		else
		{
			//Refresh data
			gameControl.playerLife = PlayerPrefs.GetInt(GameControl.gameSlot + "_player_life_" + GameControl.currentLevel + "_" + GameControl.gameType);
			gameControl.playerResource = PlayerPrefs.GetInt(GameControl.gameSlot + "_player_resource_" + GameControl.currentLevel + "_" + GameControl.gameType);
			gameControl.playerCrystal = 0;
			gameControl.playerBigCrystal = false;
			gameControl.numberPouch = 0;
			gameControl.numberFeather = 0;
			gameControl.numberCrystal = 0;
			gameControl.numberBarrel = 0;
			gameControl.numberGear = 0;
			gameControl.numberSpring = 0;
			SpawnManager.SetCurrentWave(0);			
			gameControl.currentWave = 0;
			for(int i = 0; i < gameControl.array_waves.Length; i++)
			{
				gameControl.array_waves[i] = false;
			}
			Collider[] array_colliders = Physics.OverlapSphere(Vector3.zero, Mathf.Infinity);
			if(array_colliders.Length > 0)
			{
				foreach(Collider collider in array_colliders)
				{
					if (collider.gameObject.name.IndexOf("Land_mine") != -1)
					{
						UnitTower tower = collider.gameObject.GetComponent<UnitTower>();
						tower.SetMineActive(false);
					}
					else if ((collider.gameObject.name.IndexOf("Platform") == -1) && (collider.gameObject.name.IndexOf("StartPoint") == -1) && (collider.gameObject.name.IndexOf("SrartPointIndicator") == -1))
					{
						Destroy(collider.gameObject);
					}
				}
			}			
		}	
		gameState = _GameState.Started;
		gameControl.winOrLost = true;
		gameControl.result_stars = 0;
		GameControl.flag_wave_back = true;
		UI.fastButtonOff();
		SpawnManager.timeLastSpawn = Time.time;
		SpawnManager.WaveBackTime(gameControl.currentWave);
    }
	//****************************
	//* Логические переменные, используемые при сохранении состояния игровой системы
	//****************************	
	public static int WinGame()
	{
		if(GameControl.gameType == 3)
		{
			if(gameControl.playerResource < 1000)//Если игрок не выполнил нужное количество сбора монет, то уровень не пройден
			{
				LostGame();
				return 0;
			}
		}
		gameControl.winOrLost = true;
		GameControl.flag_wave_back = false;
		n_inc_counter_dis_tower = 0;
		//DEBUG START
		int iTestPlayerLevelResourceDebug = PlayerPrefs.GetInt(GameControl.gameSlot + "_player_resource_" + GameControl.currentLevel + "_" + GameControl.gameType, -1);
		int iTestPlayerLevelResultDebug = PlayerPrefs.GetInt(GameControl.gameSlot + "_level_win_" + GameControl.currentLevel + "_1", 0);
		
		int NewResultPlayerLevelResult;
		if(gameControl.playerLife >= 10)
		{
			NewResultPlayerLevelResult = 3;
		}
		else if(gameControl.playerLife >= 6)
		{
			NewResultPlayerLevelResult = 2;
		}
		else if(gameControl.playerLife >= 1)
		{
			NewResultPlayerLevelResult = 1;
		}
		else
		{
			NewResultPlayerLevelResult = 0;
		}

		GameControl.debug_start_level_resource = iTestPlayerLevelResourceDebug;
		GameControl.debug_old_level_result = iTestPlayerLevelResultDebug;
		GameControl.debug_new_level_result = NewResultPlayerLevelResult;
		//DEBUG END
		if(GameControl.gameType == 2)
		{
			gameControl.playerCrystal = 0;
			if(GameControl.GetOldLevelCrystalVal() == 0)
			{
				int n_crystal_reward = 0;
				if((GameControl.currentLevel >= 1)&&(GameControl.currentLevel < 5))
				{
					n_crystal_reward = 1;
				}
				else if((GameControl.currentLevel >= 5)&&(GameControl.currentLevel < 9))
				{
					n_crystal_reward = 2;
				}
				else if((GameControl.currentLevel >= 9)&&(GameControl.currentLevel < 13))
				{
					n_crystal_reward = 3;
				}

				gameControl.playerCrystal = n_crystal_reward;
				GameControl.SetGameCrystalVal(GameControl.GetGameCrystalVal()+n_crystal_reward);
				GameControl.SetGameLimitCrystalVal(GameControl.GetGameLimitCrystalVal()+n_crystal_reward);
				
				if(!GameControl.social_network.GetFlagAchivmentID(39))
				{
					int n_limit_crystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_crystal");

					GameControl.social_network.SetCounterAchivmentID(39, n_limit_crystal);
					GameControl.social_network.SubmitAchievement(39, n_limit_crystal);
					int n_achievement_counter = GameControl.social_network.GetCounterAchivmentID(39);
					if(n_achievement_counter >= 15)
					{
						GameControl.social_network.SetFlagAchivmentID(39, true);
					}
				}
				if(!GameControl.social_network.GetFlagAchivmentID(40))
				{
					int n_limit_crystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_crystal");

					GameControl.social_network.SetCounterAchivmentID(40, n_limit_crystal);
					GameControl.social_network.SubmitAchievement(40, n_limit_crystal);
					int n_achievement_counter = GameControl.social_network.GetCounterAchivmentID(40);
					if(n_achievement_counter >= 40)
					{
						GameControl.social_network.SetFlagAchivmentID(40, true);
					}
				}
				//Записываем значение, чтобы при рестарте уже не получать кристалл
				PlayerPrefs.SetInt(GameControl.gameSlot + "_player_crystal_" + GameControl.currentLevel + "_" + GameControl.gameType, n_crystal_reward);
			}
			int n_resource_multiplier = (int)PlayerPrefs.GetFloat(GameControl.gameSlot + "_house_7_current_val1");
			gameControl.playerResource *= n_resource_multiplier;
			GameControl.AddGoldenBarsVal(GameControl.ConvertCoinsToGoldenBars(gameControl.playerResource));
			PlayerPrefs.SetInt(GameControl.gameSlot + "_level_win_" + GameControl.currentLevel + "_" + GameControl.gameType, 1);
			return 4;
		}
		else if(GameControl.gameType == 3)
		{
			if(PlayerPrefs.GetInt(GameControl.gameSlot + "_level_win_" + GameControl.currentLevel + "_" + GameControl.gameType) == 0)//Only first win
			{
				int n_limit_treasury = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_treasury");
				PlayerPrefs.SetInt(GameControl.gameSlot + "_game_limit_treasury", n_limit_treasury += 100);
				if(!GameControl.social_network.GetFlagAchivmentID(36))
				{
					if(PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_treasury") >= 1000)
					{
						GameControl.social_network.SubmitAchievement(36);
						GameControl.social_network.SetFlagAchivmentID(36, true);
					}
				}
				if(!GameControl.social_network.GetFlagAchivmentID(37))
				{
					if(PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_treasury") >= 2000)
					{
						GameControl.social_network.SubmitAchievement(37);
						GameControl.social_network.SetFlagAchivmentID(37, true);
					}
				}
				if(!GameControl.social_network.GetFlagAchivmentID(38))
				{
					if(PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_treasury") >= 3000)
					{
						GameControl.social_network.SubmitAchievement(38);
						GameControl.social_network.SetFlagAchivmentID(38, true);
					}
				}
			}

			GameControl.AddGoldenBarsVal(GameControl.ConvertCoinsToGoldenBars(gameControl.playerResource));
			GameControl.AddGoldenBarsVal(gameControl.playerBonusGoldRush);
			PlayerPrefs.SetInt(GameControl.gameSlot + "_level_win_" + GameControl.currentLevel + "_" + GameControl.gameType, 1);
			return 5;
		}
		else if(GameControl.gameType == 1)
		{
			if(iTestPlayerLevelResultDebug >= NewResultPlayerLevelResult)
			{
				int n_resource_multiplier = (int)PlayerPrefs.GetFloat(GameControl.gameSlot + "_house_7_current_val1");
				gameControl.playerResource *= n_resource_multiplier;
				GameControl.AddGoldenBarsVal(GameControl.ConvertCoinsToGoldenBars(gameControl.playerResource));
				if((GameControl.currentLevel == 4)||(GameControl.currentLevel == 8))
				{
					gameControl.playerBigCrystal = true;
				}
				else if(NewResultPlayerLevelResult == 3)
				{
					gameControl.playerCrystal = 1;	
				}
				return NewResultPlayerLevelResult;
			}
			else if(NewResultPlayerLevelResult == 3)
			{
				if(PlayerPrefs.GetInt(GameControl.gameSlot + "_level_win_" + GameControl.currentLevel + "_" + GameControl.gameType) < 2)//Only first win
				{
					GameControl.gameLimitTreasury = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_treasury");
					GameControl.gameLimitTreasury += 50;
					PlayerPrefs.SetInt(GameControl.gameSlot + "_game_limit_treasury", GameControl.gameLimitTreasury);
				}
				int n_resource_multiplier = (int)PlayerPrefs.GetFloat(GameControl.gameSlot + "_house_7_current_val1");
				gameControl.playerResource *= n_resource_multiplier;
				GameControl.AddGoldenBarsVal(GameControl.ConvertCoinsToGoldenBars(gameControl.playerResource));
				gameControl.playerCrystal = 1;
				if(GameControl.GetOldLevelCrystalVal() == 0)
				{
					GameControl.SetGameCrystalVal(GameControl.GetGameCrystalVal()+1);
					GameControl.SetGameLimitCrystalVal(GameControl.GetGameLimitCrystalVal()+1);
					
					if(!GameControl.social_network.GetFlagAchivmentID(39))
					{
						int n_limit_crystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_crystal");

						GameControl.social_network.SetCounterAchivmentID(39, n_limit_crystal);
						GameControl.social_network.SubmitAchievement(39, n_limit_crystal);
						int n_achievement_counter = GameControl.social_network.GetCounterAchivmentID(39);
						if(n_achievement_counter >= 15)
						{
							GameControl.social_network.SetFlagAchivmentID(39, true);
						}
					}
					if(!GameControl.social_network.GetFlagAchivmentID(40))
					{
						int n_limit_crystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_crystal");
						
						GameControl.social_network.SetCounterAchivmentID(40, n_limit_crystal);
						GameControl.social_network.SubmitAchievement(40, n_limit_crystal);
						int n_achievement_counter = GameControl.social_network.GetCounterAchivmentID(40);
						if(n_achievement_counter >= 40)
						{
							GameControl.social_network.SetFlagAchivmentID(40, true);
						}
					}
					PlayerPrefs.SetInt(GameControl.gameSlot + "_player_crystal_" + GameControl.currentLevel + "_" + GameControl.gameType, 1);
				}
				if((GameControl.currentLevel == 4)||(GameControl.currentLevel == 8))
				{
					gameControl.playerBigCrystal = true;
					if(!GameControl.GetOldLevelFlagBigCrystal())
					{
						int big_crystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_big_crystal");
						PlayerPrefs.SetInt(GameControl.gameSlot + "_game_big_crystal", big_crystal+1);	
						PlayerPrefs.SetInt(GameControl.gameSlot + "_player_big_crystal_" + GameControl.currentLevel, 1);
					}
				}
				PlayerPrefs.SetInt(GameControl.gameSlot + "_level_win_" + GameControl.currentLevel + "_" + GameControl.gameType, 3);
				if(GameControl.gameType == 1)
				{
					if(PlayerPrefs.GetInt(GameControl.gameSlot + "_level_open_" + (GameControl.currentLevel+1)) == 0)
					{
						//Saga map animation
						PlayerPrefs.SetInt(GameControl.gameSlot + "_animation_map_path", GameControl.currentLevel+1);
					}
                    PlayerPrefs.SetInt(GameControl.gameSlot + "_level_open_" + (GameControl.currentLevel+1), 1);
					if(GameControl.currentLevel == 6)
					{
						PlayerPrefs.SetInt(GameControl.gameSlot + "_level_open_9", 1);
					}
				}
				return 3;
			}
			else if(NewResultPlayerLevelResult == 2)
			{
				if(PlayerPrefs.GetInt(GameControl.gameSlot + "_level_win_" + GameControl.currentLevel + "_" + GameControl.gameType) < 2)//Only first win
				{
					GameControl.gameLimitTreasury = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_treasury");
					GameControl.gameLimitTreasury += 50;
					PlayerPrefs.SetInt(GameControl.gameSlot + "_game_limit_treasury", GameControl.gameLimitTreasury);
				}
				PlayerPrefs.SetInt(GameControl.gameSlot + "_level_win_" + GameControl.currentLevel + "_" + GameControl.gameType, 2);
				if(GameControl.gameType == 1)
				{
					if(PlayerPrefs.GetInt(GameControl.gameSlot + "_level_open_" + (GameControl.currentLevel+1)) == 0)
					{
						//Saga map animation
						PlayerPrefs.SetInt(GameControl.gameSlot + "_animation_map_path", GameControl.currentLevel+1);
					}			
					PlayerPrefs.SetInt(GameControl.gameSlot + "_level_open_" + (GameControl.currentLevel+1), 1);
					if(GameControl.currentLevel == 6)
					{
						PlayerPrefs.SetInt(GameControl.gameSlot + "_level_open_9", 1);
					}							
				}
				int n_resource_multiplier = (int)PlayerPrefs.GetFloat(GameControl.gameSlot + "_house_7_current_val1");
				gameControl.playerResource *= n_resource_multiplier;
				GameControl.AddGoldenBarsVal(GameControl.ConvertCoinsToGoldenBars(gameControl.playerResource));
				if((GameControl.currentLevel == 4)||(GameControl.currentLevel == 8))
				{
					gameControl.playerBigCrystal = true;
					if(!GameControl.GetOldLevelFlagBigCrystal())
					{
						int big_crystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_big_crystal");
						PlayerPrefs.SetInt(GameControl.gameSlot + "_game_big_crystal", big_crystal+1);	
						PlayerPrefs.SetInt(GameControl.gameSlot + "_player_big_crystal_" + GameControl.currentLevel, 1);																						
					}
				}
				return 2;
			}
			else if(NewResultPlayerLevelResult == 1)
			{
				PlayerPrefs.SetInt(GameControl.gameSlot + "_level_win_" + GameControl.currentLevel + "_" + GameControl.gameType, 1);
				if(GameControl.gameType == 1)
				{
					if(PlayerPrefs.GetInt(GameControl.gameSlot + "_level_open_" + (GameControl.currentLevel+1)) == 0)
					{
						//Saga map animation
						PlayerPrefs.SetInt(GameControl.gameSlot + "_animation_map_path", GameControl.currentLevel+1);
					}					
					PlayerPrefs.SetInt(GameControl.gameSlot + "_level_open_" + (GameControl.currentLevel+1), 1);
					if(GameControl.currentLevel == 6)
					{
						PlayerPrefs.SetInt(GameControl.gameSlot + "_level_open_9", 1);
					}							
				}
				int n_resource_multiplier = (int)PlayerPrefs.GetFloat(GameControl.gameSlot + "_house_7_current_val1");
				gameControl.playerResource *= n_resource_multiplier;
				GameControl.AddGoldenBarsVal(GameControl.ConvertCoinsToGoldenBars(gameControl.playerResource));
				if((GameControl.currentLevel == 4)||(GameControl.currentLevel == 8))
				{
					gameControl.playerBigCrystal = true;
					if(!GameControl.GetOldLevelFlagBigCrystal())
					{
						int big_crystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_big_crystal");
						PlayerPrefs.SetInt(GameControl.gameSlot + "_game_big_crystal", big_crystal+1);	
						PlayerPrefs.SetInt(GameControl.gameSlot + "_player_big_crystal_" + GameControl.currentLevel, 1);																						
					}
				}
				return 1;
			}
			else
			{
				return 0;
			}
		}
		else
		{
			return 0;
		}
	}

	public static void LostGame()
	{
		gameControl.winOrLost = false;
		GameControl.flag_wave_back = false;
		n_inc_counter_dis_tower = 0;
		GameControl.CannonCounter = (int)PlayerPrefs.GetFloat(GameControl.gameSlot + "_house_4_current_val0");
		GameControl.LightningCounter = (int)PlayerPrefs.GetFloat(GameControl.gameSlot + "_house_5_current_val0");
		
		Collider[] array_colliders = Physics.OverlapSphere(Vector3.zero, Mathf.Infinity);
		if(array_colliders.Length > 0)
		{
			foreach(Collider collider in array_colliders)
			{
				if (collider.gameObject.name.IndexOf("Land_mine") != -1)
				{
					UnitTower tower = collider.gameObject.GetComponent<UnitTower>();
					tower.SetMineActive(false);
				}
				else if(collider.gameObject.name.IndexOf("StartPoint") != -1)
				{
					StartPointGUI start_point_obj = collider.gameObject.GetComponent<StartPointGUI>();
					start_point_obj.VisibleStartPoint(false);
				}
				else if ((collider.gameObject.name.IndexOf("Platform") == -1) && (collider.gameObject.name.IndexOf("SrartPointIndicator") == -1))
				{
					Destroy(collider.gameObject);
				}
			}
		}

	}

	public static bool GetWinOrLost()
	{
		return gameControl.winOrLost;
	}
	
	public void SetWinOrLost(bool win)
	{
		gameControl.winOrLost = win;
	}
	
	public static int GetResultStarsVal()
	{
		return gameControl.result_stars;
	}

	public static int GetGameSlotVal()
	{
		GameControl.gameSlot = PlayerPrefs.GetInt("game_slot",1);
		return GameControl.gameSlot;
	}
	public static int GetGameTypeVal()
	{
		GameControl.gameType = PlayerPrefs.GetInt("game_type",1);
		return GameControl.gameType;
	}
	public static void SetGameTypeVal(int n_type)
	{
		GameControl.gameType = n_type;
		PlayerPrefs.SetInt("game_type", GameControl.gameType);
	}
	public static int GetCurrentLevelVal()
	{
		GameControl.currentLevel = PlayerPrefs.GetInt("game_level",1);
		return GameControl.currentLevel;
	}	
	public static int GetGameBonusVal()
	{
        GameControl.gameSlot = PlayerPrefs.GetInt("game_slot", 1);
        gameControl.playerBonusGoldRush = PlayerPrefs.GetInt(GameControl.gameSlot + "_player_gold_rush_bonus_" + GameControl.currentLevel);
		return gameControl.playerBonusGoldRush;
	}
	public static void SetGameBonusVal(int bonus)
	{
		GameControl.gameSlot = PlayerPrefs.GetInt("game_slot", 1);
		gameControl.playerBonusGoldRush = bonus;
		PlayerPrefs.SetInt(GameControl.gameSlot + "_player_gold_rush_bonus_" + GameControl.currentLevel, gameControl.playerBonusGoldRush);
	}
	public static int GetGameCrystalVal()
	{
		GameControl.gameSlot = PlayerPrefs.GetInt("game_slot", 1);
		GameControl.gameCrystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_crystal",0);

		return GameControl.gameCrystal;
	}
	public static void SetGameCrystalVal(int crystal)
	{
		GameControl.gameSlot = PlayerPrefs.GetInt("game_slot", 1);
		GameControl.gameCrystal = crystal;
		PlayerPrefs.SetInt(GameControl.gameSlot + "_game_crystal", GameControl.gameCrystal);
	}
	public static int GetGameLimitCrystalVal()
	{
		GameControl.gameSlot = PlayerPrefs.GetInt("game_slot", 1);
		GameControl.gameLimitCrystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_crystal", 0);

		return GameControl.gameLimitCrystal;
	}
	public static void SetGameLimitCrystalVal(int crystal)
	{
		GameControl.gameSlot = PlayerPrefs.GetInt("game_slot", 1);
		GameControl.gameLimitCrystal = crystal;
		PlayerPrefs.SetInt(GameControl.gameSlot + "_game_limit_crystal", GameControl.gameLimitCrystal);
	}

	public static int GetOldLevelCrystalVal()
	{
		GameControl.gameSlot = PlayerPrefs.GetInt("game_slot",1);
		GameControl.gameType = PlayerPrefs.GetInt("game_type",1);
		GameControl.currentLevel = PlayerPrefs.GetInt("game_level",1);
		return PlayerPrefs.GetInt(GameControl.gameSlot + "_player_crystal_" + GameControl.currentLevel + "_" + GameControl.gameType,0);
	}

	public static bool GetOldLevelFlagBigCrystal()
	{
		GameControl.gameSlot = PlayerPrefs.GetInt("game_slot",1);
		GameControl.currentLevel = PlayerPrefs.GetInt("game_level",1);
		return PlayerPrefs.GetInt(GameControl.gameSlot + "_player_big_crystal_" + GameControl.currentLevel,0) == 0 ? false : true;
	}	

	public static int GetCurrentLevelCrystalVal()
	{
		return gameControl.playerCrystal;
	}
	
	public static void SetCurrentLevelCrystalVal(int n_crystal)
	{
		gameControl.playerCrystal = n_crystal;
	}

	public static bool GetCurrentLevelFlagBigCrystal()
	{
		return gameControl.playerBigCrystal;
	}
	
	public static void SetCurrentLevelFlagBigCrystal(bool flag_crystal)
	{
		gameControl.playerBigCrystal = flag_crystal;
	}	
	//*****************************
	//*Система продажи внутриигровой валюты
	//*****************************
	//Конвертация монет в слитки
	public static int ConvertCoinsToGoldenBars(int coins)
	{
		int n_game_slot = PlayerPrefs.GetInt("game_slot",1);
		int convert_coin =  PlayerPrefs.GetInt(n_game_slot + "_game_convert_coin");		
		if(coins >= convert_coin)
		{
			return coins / convert_coin;
		}
		return 0;
	}
	//Конвертация слитков в монеты
	public static int ConvertGoldenBarsToCoins(int golden_bars)
	{
		int n_game_slot = PlayerPrefs.GetInt("game_slot",1);
		int convert_coin =  PlayerPrefs.GetInt(n_game_slot + "_game_convert_coin");		
		return golden_bars * convert_coin;
	}
	//Получаем состояние внутриигровой валюты
	public static int GetGoldenBarsVal()
	{
		GameControl.gameSlot = PlayerPrefs.GetInt("game_slot", 1);
		GameControl.gameGoldenBar = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_golden_bar");

		return GameControl.gameGoldenBar;
	}
	//Устанавливаем состояние внутриигровой валюты
	public static void SetGoldenBarsVal(int gold_bar)
	{
		GameControl.gameSlot = PlayerPrefs.GetInt("game_slot", 1);
		GameControl.gameGoldenBar = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_golden_bar");
		GameControl.gameGoldenBar = gold_bar;
		PlayerPrefs.SetInt(GameControl.gameSlot + "_game_golden_bar", GameControl.gameGoldenBar);
	}
	//Проверяем может ли игрок потратить внутриигровую валюту
	public static bool TestGoldenBarsVal(int cost, bool convert = true)
	{
		GameControl.gameSlot = PlayerPrefs.GetInt("game_slot", 1);
		GameControl.gameGoldenBar = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_golden_bar");
		
		if(GameControl.gameGoldenBar - cost >= 0)//Сумма не может быть зарезервированна, т.е. требуется достаточное количество внутриигровой валюты, чтобы потратить
		{
			return true;		
		}
			return false;		
	}
	//Тратим внутриигровую валюту
	public static bool DeductGoldenBarsVal(int cost, bool zero_limit = false)
	{
		GameControl.gameSlot = PlayerPrefs.GetInt("game_slot", 1);
		GameControl.gameGoldenBar = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_golden_bar");
		
		if(GameControl.gameGoldenBar - cost >= 0)//Сумма не может быть зарезервированна, т.е. требуется достаточное количество внутриигровой валюты, чтобы потратить
		{
			GameControl.gameGoldenBar -= cost;
			PlayerPrefs.SetInt(GameControl.gameSlot + "_game_golden_bar", GameControl.gameGoldenBar);
			return true;		
		}
		else if(zero_limit)//Тратим все, при этом значения становится меньше 0
		{
			GameControl.gameGoldenBar -= cost;
			PlayerPrefs.SetInt(GameControl.gameSlot + "_game_golden_bar", GameControl.gameGoldenBar);
			return true;
		}
	
			return false;		
	}
	//Пополняем запасы внутриигровой валюты
	public static bool AddGoldenBarsVal(int gold_bar)
	{
		GameControl.gameSlot = PlayerPrefs.GetInt("game_slot", 1);
		GameControl.gameGoldenBar = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_golden_bar");
		GameControl.gameLimitTreasury = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_treasury");		
		if((gold_bar + GameControl.gameGoldenBar) <= GameControl.gameLimitTreasury)
		{
			GameControl.gameGoldenBar += gold_bar;
			PlayerPrefs.SetInt(GameControl.gameSlot + "_game_golden_bar", GameControl.gameGoldenBar);			
			return true;
		}
		else
		{
			if(GameControl.gameGoldenBar < GameControl.gameLimitTreasury)
			{
				PlayerPrefs.SetInt(GameControl.gameSlot + "_game_golden_bar", GameControl.gameLimitTreasury);
			}
		}
		return false;
	}
	//****************************
	//Получить количество жизней игрока
	public static int GetPlayerLife()
	{
		return gameControl.playerLife;
	}
	//Установить количество жизней игрока
	public static void SetPlayerLife(int life)
	{
		gameControl.playerLife = life;
	}
	//Установить количество пузырей с химическим составом
	public static void SetNumberPouch(int n)
	{
		gameControl.numberPouch = n;
	}
	//Получить состояние пузырей с химическим составом
	public static int GetNumberPouch()
	{
		return gameControl.numberPouch;
	}
	//Добавить пузырь с химическим составом
	public static void AddNumberPouch()
	{
		gameControl.numberPouch++;
	}
	//Вычесть пузырь с химическим составом
	public static void DecNumberPouch()
	{
		gameControl.numberPouch--;
	}
	//Установить количество пузырей с ядом
	public static void SetNumberFeather(int n)
	{
		gameControl.numberFeather = n;
	}
	//Получить состояние пузырей с ядом
	public static int GetNumberFeather()
	{
		return gameControl.numberFeather;
	}
	//Добавить пузырь с ядом
	public static void AddNumberFeather()
	{
		gameControl.numberFeather++;
	}
	//Вычесть пузырь с ядом
	public static void DecNumberFeather()
	{
		gameControl.numberFeather--;
	}
	//Установить количество разноцветных колб
	public static void SetNumberCrystal(int n)
	{
		gameControl.numberCrystal = n;
	}
	//Получить состояние разноцветных колб
	public static int GetNumberCrystal()
	{
		return gameControl.numberCrystal;
	}
	//Добавить разноцветную колбу
	public static void AddNumberCrystal()
	{
		gameControl.numberCrystal++;
	}
	//Вычесть разноцветную колбу
	public static void DecNumberCrystal()
	{
		gameControl.numberCrystal--;
	}
	//Установить количество шестерёнок
	public static void SetNumberGear(int n)
	{
		gameControl.numberGear = n;
	}
	//Получить состояние шестерёнок
	public static int GetNumberGear()
	{
		return gameControl.numberGear;
	}
	//Добавить шестерёнку
	public static void AddNumberGear()
	{
		gameControl.numberGear++;
	}
	//Вычесть шестерёнку
	public static void DecNumberGear()
	{
		gameControl.numberGear--;
	}
	//Установить количество заводных пружин
	public static void SetNumberBarrel(int n)
	{
		gameControl.numberBarrel = n;
	}
	//Получить состояние заводных пружин
	public static int GetNumberBarrel()
	{
		return gameControl.numberBarrel;
	}
	//Добавить заводную пружину
	public static void AddNumberBarrel()
	{
		gameControl.numberBarrel++;
	}
	//Вычесть заводную пружину
	public static void DecNumberBarrel()
	{
		gameControl.numberBarrel--;
	}
	//Установить количество конических колёс
	public static void SetNumberSpring(int n)
	{
		gameControl.numberSpring = n;
	}
	//Получить состояние конических колёс
	public static int GetNumberSpring()
	{
		return gameControl.numberSpring;
	}
	//Добавить коническое колесо
	public static void AddNumberSpring()
	{
		gameControl.numberSpring++;
	}
	//Вычесть коническое колесо
	public static void DecNumberSpring()
	{
		gameControl.numberSpring--;
	}
	//****************************
	

	static int gameGoldenBar = 900;//Внутриигровая валюта
	static int gameCrystal;//Внутриигровой кристал,который невозможно спустить
	static int gameLimitCrystal;//Лимит внутриигровых кристаллов		
	static int gameLimitTreasury = 10000;//Лимит внутриигровой валюты
	int result_stars;
	int playerLife;
	int playerResource;
	int playerBonusGoldRush = 100;
	int playerCrystal;//1 - игрок получил кристалл за прохождение, 0 - нет
	bool playerBigCrystal;
	//****************************
	public static int gameSlot;//Игровой слот
	public static int currentLevel;//Номер уровня
	public static int gameType;//тип игры	
	//****************************
	int numberPouch;//временный кристал, содержащий тяжёлые химикаты	
	int numberFeather;//временный кристал, содержащий яд		
	int numberCrystal;//временный кристал, для создания страной турели
	int numberBarrel;//временный кристал, содержащий заводную пружину
	int numberGear;//временный кристал, содержащий шестерёнку		
	int numberSpring;//временный кристал, содержащий коническое колесо
	//****************************
	//* Таймеры для построек на игровом поле
	//****************************		
	[HideInInspector]
	public static float ReloadTaimLightning = 5f;
	[HideInInspector]
	public static bool LightningReady = true;
	[HideInInspector]
	public static float ReloadTaimCannon = 5f;
	[HideInInspector]
	public static bool CannonReady = true;
	[HideInInspector]
	public static float ToReloadTaimLightning;
	[HideInInspector]
	public static float ToReloadTaimCannon;
	[HideInInspector]
	public static bool flagVisibleGoldenInfo;
	[HideInInspector]
	public static bool flagAllTopVisible;
	[HideInInspector]
	public LayerManager layerManager;
	//****************************
	//* Флаги, которые сигнализируют о доступности башен на карте
	//****************************
	public static bool flagCannon;
	public static bool flagLightning;
	public static bool flagTreasury;
	//****************************
	public static int CannonCounter;
	public static int LightningCounter;
	//****************************
	public SpawnManager spawnManager;
	int currentWave = 0;
	//****************************
	public Transform rangeIndicatorH;
	public bool autoCreateOverlayCamera;

	//****************************================SocialNetWork
	static SocialNetwork social_network;
	//****************************================SocialNetWork

    public static GameControl gameControl;

	void Awake()
	{
		for (int i = 0; i < array_waves.Length; i++)
		{
			array_waves[i] = false;
		}
		//****DATA GAME
		gameSlot = PlayerPrefs.GetInt("game_slot", 1);
		currentLevel = PlayerPrefs.GetInt("game_level",1);
		gameType = PlayerPrefs.GetInt("game_type",1);
        social_network = GameObject.Find("SocialNetwork").GetComponent<SocialNetwork>();
		//****	
		
		n_inc_counter_dis_tower = 0;
		//****	
		if(!GameControl.social_network.GetFlagAchivmentID(23))
		{
			PlayerPrefs.SetInt(GameControl.gameSlot + "_flag_level_only_mechanic", 1); //на данном уровне можно строить только механику (ограничение)			
		}
		if(!GameControl.social_network.GetFlagAchivmentID(24))
		{
			PlayerPrefs.SetInt(GameControl.gameSlot + "_flag_level_only_magic", 1);//на данном уровне можно строить только магию (ограничение)			
		}	
		
		//****		
		gameCrystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_crystal");//внутриигровые кристалы
		gameLimitCrystal = PlayerPrefs.GetInt(GameControl.gameSlot + "_game_limit_crystal");
			
		numberPouch += PlayerPrefs.GetInt(GameControl.gameSlot + "_game_pouch_bonus", 0);			
		playerBonusGoldRush = PlayerPrefs.GetInt(GameControl.gameSlot + "_player_gold_rush_bonus_" + GameControl.currentLevel);
		playerLife = PlayerPrefs.GetInt(GameControl.gameSlot + "_player_life_" + GameControl.currentLevel + "_" + GameControl.gameType);
		playerResource = PlayerPrefs.GetInt(GameControl.gameSlot + "_player_resource_" + GameControl.currentLevel + "_" + GameControl.gameType);
		
		//****		
		flagCannon = PlayerPrefs.GetInt(GameControl.gameSlot + "_house_4_button_build") == 1 ? true : false;
		flagLightning = PlayerPrefs.GetInt(GameControl.gameSlot + "_house_5_button_build") == 1 ? true : false;			
		flagTreasury = PlayerPrefs.GetInt(GameControl.gameSlot + "_house_7_button_build") == 1 ? true : false;
		if(GameControl.gameType == 3)//На данном уровне кнопки крепостей заблокированы
		{
			flagCannon = false;
			flagLightning = false;
			flagTreasury = false;					
		}		
		//****
		CannonCounter = (int)PlayerPrefs.GetFloat(GameControl.gameSlot + "_house_4_current_val0");		
		LightningCounter = (int)PlayerPrefs.GetFloat(GameControl.gameSlot + "_house_5_current_val0");		
		if(flagLightning)
		{
			ReloadTaimLightning = PlayerPrefs.GetFloat(GameControl.gameSlot + "_house_9_current_val1");
		}
		if(flagCannon)
		{
			ReloadTaimCannon = PlayerPrefs.GetFloat(GameControl.gameSlot + "_house_9_current_val2");
		}
		LightningReady = flagLightning;
		CannonReady = flagCannon;
		if((flagTreasury == true)||(flagCannon == true)||(flagLightning == true))
		{
			GameControl.flagVisibleGoldenInfo = true;
		}
		else
		{
			GameControl.flagVisibleGoldenInfo = false;//Если не построена ни одна крепость, то убрать информацию с индикатора внутриигровой валюты
		}		
		if(GameControl.currentLevel != 1)
		{
			GameControl.flagAllTopVisible = true;
		}
		else
		{
			GameControl.flagAllTopVisible = false;
		}


		if(GameControl.flagVisibleGoldenInfo == false)
		{
			StateIndicator = 0;
		}
		else if((flagTreasury == true)&&(flagLightning == false)&&(flagCannon == false))
		{
			StateIndicator = 1;//Показывает только золотые слитки		
		}
		else if((flagLightning == true)&&(flagTreasury == false)&&(flagCannon == false))
		{
			StateIndicator = 2;//Показывает только заряды
		}
		else if((flagCannon == true)&&(flagTreasury == false)&&(flagLightning == false))
		{
			StateIndicator = 3;//Показывает только попадания
		}
		else if((flagTreasury == true)&&(flagLightning == true)&&(flagCannon == false))
		{
			StateIndicator = 4;//Показывает только золотые слитки и заряды
		}
		else if((flagLightning == true)&&(flagCannon == true)&&(flagTreasury == false))
		{
			StateIndicator = 5;//Показывает только попадания и заряды
		}
		else if((flagTreasury == true)&&(flagCannon == true)&&(flagLightning == false))
		{
			StateIndicator = 6;//Показывает только попадания и золотые слитки
		}
		else if((flagTreasury == true)&&(flagLightning == true)&&(flagCannon == true))
		{
			StateIndicator = 7;//Показывает золотые слитки, заряды и попадания
		}
		else
		{
			Debug.LogError("Indicator error");
		}
		//****				
		ObjectPoolManager.Init();//Инициализация используемых объектов
		GameMessage game_message = (GameMessage)FindObjectOfType(typeof(GameMessage));
		if (game_message == null)
		{
			GameMessage.Init();
		}		
		AudioManager audio_m = (AudioManager)FindObjectOfType(typeof(AudioManager));
		if (audio_m == null)
		{
			AudioManager.Init();
		}
		//****		
		gameControl = this;
		//****
		gameState = _GameState.Idle;	
		//****
		//if using default
		if(rangeIndicatorH)
		{
			rangeIndicatorH = (Transform)Instantiate(rangeIndicatorH);
				rangeIndicatorH.parent = transform;
		}
	
		ClearIndicator();//убрать индекация зоны стрельбы при старте
		OverlayManager.SetModifier(buildingBarWidthModifier, buildingBarHeightModifier);
		OverlayManager.SetOffset(buildingBarPosOffset);
	}

    void Start()
    {
		AudioManager.PlayNewWaveSound();

		Camera camera = Camera.main;
		camera.cullingMask &= ~(1 << LayerManager.LayerMiscUIOverlay());

		if (autoCreateOverlayCamera)
		{
			Transform cameraT = camera.transform;

			GameObject newOverlayCamObj = new GameObject();
			newOverlayCamObj.name = "OverlayCamera";

			camera.cullingMask &= ~(1 << LayerManager.LayerOverlay());

			Camera newOverlayCam = newOverlayCamObj.AddComponent<Camera>();
			newOverlayCam.orthographic = camera.orthographic;
			newOverlayCam.orthographicSize = camera.orthographicSize;
			newOverlayCam.clearFlags = CameraClearFlags.Depth;
			newOverlayCam.depth = camera.depth + 1;
			newOverlayCam.cullingMask = (1 << LayerManager.LayerOverlay());
			newOverlayCam.fieldOfView = camera.fieldOfView;

			newOverlayCamObj.transform.parent = cameraT;
			newOverlayCamObj.transform.rotation = cameraT.rotation;
			newOverlayCamObj.transform.localPosition = Vector3.zero;
		}
		Time.timeScale = 1f;
    }

    void OnDestroy()
    {		
    }

	public static bool GetFirstMap()
	{
		int game_slot = PlayerPrefs.GetInt("game_slot", 1);
		if(game_slot == 1)
		{
			if(PlayerPrefs.GetInt("one_first_play_map", 1) == 1)
			{
				return true;
			}
		}
		else if(game_slot == 2)
		{
			if(PlayerPrefs.GetInt("two_first_play_map", 1) == 1)
			{
				return true;
			}
		}
		else if(game_slot == 3)
		{
			if(PlayerPrefs.GetInt("three_first_play_map", 1) == 1)
			{
				return true;
			}
		}
		return false;
	}
	
	public static bool VisibleAllUI(bool flag_visible, float f_update_time = 0)
	{
		UI.VisibleOrHideUI(flag_visible, f_update_time);
		Collider[] array_colliders = Physics.OverlapSphere(Vector3.zero, Mathf.Infinity);
		if(array_colliders.Length > 0)
		{
			foreach(Collider collider in array_colliders)
			{
				if(collider.gameObject.name.IndexOf("StartPoint") != -1)
				{
					StartPointGUI start_point_obj = collider.gameObject.GetComponent<StartPointGUI>();
					start_point_obj.PauseTimer(!flag_visible);
				}
			}
		}	
		return true;
	}
	
	public static bool VisibleMarketUI(bool flag_visible, float f_update_time = 0)
	{
		UI.VisibleMarketOrHideUI(flag_visible, f_update_time);
		Collider[] array_colliders = Physics.OverlapSphere(Vector3.zero, Mathf.Infinity);
		if(array_colliders.Length > 0)
		{
			foreach(Collider collider in array_colliders)
			{
				if(collider.gameObject.name.IndexOf("StartPoint") != -1)
				{
					StartPointGUI start_point_obj = collider.gameObject.GetComponent<StartPointGUI>();
					start_point_obj.PauseTimer(!flag_visible);
				}
			}
		}	
		return true;
	}	
	
	//
	//crystal death reward section
	//
	public delegate void ResourceHandler(int val, Vector3 v3_pos, _BonusType BonusAfterDead);
	public static event ResourceHandler onResourceE;
	
	public delegate void LifeHandler();
	public static event LifeHandler onLifeE;
	
	public static void deductLife(int waveID, bool flag_dragon = false)
	{
		if(flag_dragon)
		{
			gameControl.playerLife -= 10;
		}
		else
		{
			gameControl.playerLife -= 1;
		}
		
		if(gameControl.playerLife < 0)	gameControl.playerLife = 0;//не переходит отрицательный рубеж 
				
		if(onLifeE!=null)onLifeE();//вызываем сообщение об изменении жизней игрока

		if(gameControl.playerLife == 0)//if player no longer has life, set gameState to Ended
		{
			gameState = _GameState.Ended;
			LostGame();
		}
	}

	void Update() {
		
	}

	Texture icon;
	bool loadAttempt;

	void OnGUI()
	{
		if(icon==null)	//if using TD toolkit free, display the icon
		{
			if(!loadAttempt) icon = (Texture)Resources.Load("Title&Icon/icon_free");
			
			GUI.Label(new Rect(Screen.width-80, Screen.height-25-25, 100, 30),"TDTK Free");
		}
		else
		{
			int imgSize=60; int padding=5;
			GUI.Label(new Rect(Screen.width-imgSize-padding, Screen.height-imgSize-padding-25, imgSize, imgSize), icon);
		}
	}
	
/*##############################################################################================
#################################################################################################        #################################################################################################
#####################		wave control section    #####################################################
################################################################################################        ################################################################################################
##############################################################################################*/

	bool winOrLost = true;
	bool[] array_waves = new bool[25];
	
	void OnEnable() {
		//wave controller
		SpawnManager.onWaveStartSpawnE += OnWaveStartSpawned;
		SpawnManager.onWaveClearedE += OnWaveCleared;
		UnitTower.onDestroyE += OnTowerDestroy;
		UnitTower.onDragNDropE += onTowerDragNDropEnd;		
	}
	void OnDisable() {
		SpawnManager.onWaveStartSpawnE-= OnWaveStartSpawned;
		SpawnManager.onWaveClearedE -= OnWaveCleared;
		UnitTower.onDestroyE-= OnTowerDestroy;
		UnitTower.onDragNDropE -= onTowerDragNDropEnd;	
	}
	
	void OnWaveStartSpawned(int waveID){
		currentWave++;
		
		if(gameState==_GameState.Idle)	gameState=_GameState.Started;
		
	}
	void WaveSpawned(int waveID){
		
	}
	void OnWaveCleared(int waveID){
		if(winOrLost)
		{
			array_waves[waveID] = true;
			BuildManager.SaveTowersBackup(waveID);
			BuildManager.SaveSettingsBackup(waveID);
			bool flag_result = true;
			for(int x = 0; x <= (SpawnManager.GetTotalWave()-1); x++)
			{
				if(array_waves[x] == false)
				{
					flag_result = false;
					break;
				}
			}
			if(flag_result)
			{
				gameState=_GameState.Ended;
				result_stars = GameControl.WinGame();				
			}
		}
	}
	
	
/*#################################################################################################
#################################################################################################        #################################################################################################
#####################		tower tap selection and deselection section    ##############################
################################################################################################        ################################################################################################
##############################################################################################  */
	
	void OnTowerDestroy(UnitTower tower){
		if(selectedTower==tower || selectedTower==null || !selectedTower.thisObj.active){
			ClearSelection();
		}
	}

	//
	//select the tower is the tap position contain one
	//this function is called from InputController
	//
	public static UnitTower selectedTower;

	public static UnitTower Select(Vector3 pointer)
	{
		if(BuildManager.numberCrystal > 0)
		{
			return selectedTower;
		}

		int layer = LayerManager.LayerTower();
		LayerMask layerMask=1 << layer;
		Ray ray = Camera.main.ScreenPointToRay (pointer);
		RaycastHit hit;
		if(!Physics.Raycast (ray, out hit, Mathf.Infinity, layerMask))
		{
			return null;
		}
		float dist_collider = Vector3.Distance(hit.transform.position, hit.point);
		if(dist_collider < 1.9f)
		{
		selectedTower = (hit.transform).gameObject.GetComponent<UnitTower>();
		
			if(selectedTower.type == _TowerType.Mine)
			{
				return null;
			}
			//otherwise, showIndicator on this newly selected tower
			gameControl._ShowIndicator(selectedTower);
			return selectedTower;
		}
		return null;
	}
	
	public static int GetTowerProtocolID(Vector3 pointer)
	{
		int layer = LayerManager.LayerTower();
		LayerMask layerMask=1 << layer;
		Ray ray = Camera.main.ScreenPointToRay (pointer);
		RaycastHit hit;
		bool hit_point = Physics.Raycast (ray, out hit, Mathf.Infinity);
		//****************
		float distance = 10000f;
		int index_collider = -1;
		bool flag_grid = false;
		float dist_collider = 0f;
		Collider[] array_colliders = Physics.OverlapSphere(BuildManager.pos_build_tower, 50f+50.1f);
		Vector3 v3_hit_point = new Vector3(0,0,0);
		Vector3 v3_collider_pos = new Vector3(0,0,0);
		if(array_colliders.Length > 0)
		{
			//повторяю массив и получаю по дистанции нужный объект.
			//Обязательная проверка по tag, т.к. возможно ошибка при использовании layer
			for(int i = 0; i < array_colliders.Length; i++)
			{
				if((array_colliders[i].gameObject.tag == "Tower")&&(array_colliders[i].GetComponent<UnitTower>().IsBuilt()))
				{					
					v3_hit_point = hit.point;
					v3_collider_pos = array_colliders[i].gameObject.transform.position;
					v3_hit_point.y = 0;
					v3_collider_pos.y = 0;
					dist_collider = Vector3.Distance(v3_hit_point, v3_collider_pos);					
					if(dist_collider <= distance)
					{
						distance = dist_collider;			
						index_collider = i;
						flag_grid = false;						
					}
				}
				if(array_colliders[i].gameObject.tag == "Grid") //если коллайдер относится к тегу Grid, то расчитываем дистанцию
				{

					v3_hit_point = hit.point;
					v3_collider_pos = array_colliders[i].gameObject.transform.position;
					v3_hit_point.y = 0;
					v3_collider_pos.y = 0;					
					dist_collider = Vector3.Distance(v3_hit_point, v3_collider_pos);
					if(dist_collider < distance && dist_collider != 0)
					{
						distance = dist_collider;			
						index_collider = i;
						flag_grid = true;
					}					
				}

			}
			//****************
			if(!flag_grid && index_collider != -1)
			{
				return array_colliders[index_collider].GetComponent<UnitTower>().GetProtokolID();
			}
			else if(flag_grid && index_collider != -1)
			{
				return 0;
			}
			else
			{
				//Возникает при оттаскивании башни далеко от игрового поля
				return 0;
			}						
		}
		else
		{
			return 0;
		}
	}
	
	public static int GetTowerSteamID(Vector3 pointer)
	{
		int layer = LayerManager.LayerTower();
		LayerMask layerMask=1 << layer;
		Ray ray = Camera.main.ScreenPointToRay (pointer);
		RaycastHit hit;
		bool hit_point = Physics.Raycast (ray, out hit, Mathf.Infinity);
		//****************
		float distance = 10000f;
		int index_collider = -1;
		bool flag_grid = false;
		float dist_collider = 0f;
		Collider[] array_colliders = Physics.OverlapSphere(BuildManager.pos_build_tower, 50f+50.1f);
		Vector3 v3_hit_point = new Vector3(0,0,0);
		Vector3 v3_collider_pos = new Vector3(0,0,0);
		if(array_colliders.Length > 0)
		{
			//повторяю массив и получаю по дистанции нужный объект.
			//Обязательная проверка по tag, т.к. возможно ошибка при использовании layer
			for(int i = 0; i < array_colliders.Length; i++)
			{
				if((array_colliders[i].gameObject.tag == "Tower")&&(array_colliders[i].GetComponent<UnitTower>().IsBuilt()))
				{					
					v3_hit_point = hit.point;
					v3_collider_pos = array_colliders[i].gameObject.transform.position;
					v3_hit_point.y = 0;
					v3_collider_pos.y = 0;
					dist_collider = Vector3.Distance(v3_hit_point, v3_collider_pos);					
					if(dist_collider <= distance)
					{
						distance = dist_collider;			
						index_collider = i;
						flag_grid = false;						
					}
				}
				if(array_colliders[i].gameObject.tag == "Grid") //если коллайдер относится к тегу Grid, то расчитываем дистанцию
				{

					v3_hit_point = hit.point;
					v3_collider_pos = array_colliders[i].gameObject.transform.position;
					v3_hit_point.y = 0;
					v3_collider_pos.y = 0;					
					dist_collider = Vector3.Distance(v3_hit_point, v3_collider_pos);
					if(dist_collider < distance && dist_collider != 0)
					{
						distance = dist_collider;			
						index_collider = i;
						flag_grid = true;
					}					
				}

			}
			//****************
			if(!flag_grid && index_collider != -1)
			{
				return array_colliders[index_collider].GetComponent<UnitTower>().GetTowerSteamID();
			}
			else if(flag_grid && index_collider != -1)
			{
				return 0;
			}
			else
			{
				//Возникает при оттаскивании башни далеко от игрового поля
				return 0;
			}						
		}
		else
		{
			return 0;
		}
	}
	
	public static void ShowIndicator(UnitTower tower)
	{
	}
	
	public void _ShowIndicator(UnitTower tower){
	   float range = tower.GetRange();
	   if(rangeIndicatorH!=null)//if the range-indicator is assigned
	   {	//set its position to the tower and indicator's radius to range
	   		if(BuildManager.numberCrystal > 0)
			{
		    		rangeIndicatorH.position = new Vector3(100f,0,0) ;
			}
			else
			{
			    rangeIndicatorH.position = tower.thisT.position;
			}
			rangeIndicatorH.localScale = new Vector3(range*2/10, 1, range*2/10);
			rangeIndicatorH.renderer.enabled = true;
		}
	}
	
	public static void DragNDropIndicator(UnitTower tower){
		gameControl.StopCoroutine("_DragNDropIndicator");
		gameControl.StartCoroutine("_DragNDropIndicator", tower);
		gameControl._ShowIndicator(tower);
	}

	bool dragNDrop=false;
	
	IEnumerator _DragNDropIndicator(UnitTower tower){
		
		dragNDrop=true;
		
		while(dragNDrop){
			if(rangeIndicatorH!=null){
				rangeIndicatorH.position = BuildManager.pos_build_tower;
				if(BuildManager.CheckPlatformPos())
				{
					rangeIndicatorH.renderer.enabled = true;
				}
				else
				{
					rangeIndicatorH.renderer.enabled = false;
				}
			}
			yield return null;
		}
	}
	
	void onTowerDragNDropEnd(string msg){//only return when drag and drop completed
		dragNDrop=false;
	}
	
	public static void ClearIndicator(){
		gameControl._ClearIndicator();
	}
	
	public void _ClearIndicator(){
		if(rangeIndicatorH!=null){
			rangeIndicatorH.renderer.enabled = false;
		}
	}
	
	public static void ClearSelection(){
		selectedTower = null;
		gameControl._ClearIndicator();
	}
	
	public static void TowerUpgradeComplete(UnitTower tower){
		//if the selected tower is being upgraded
		//then update indicator
		if(tower==selectedTower){
			gameControl._ShowIndicator(tower);
		}
	}
	
/*#####################################################################################         
 #################################################################################
 ###########         resource functions         ###############################        
 ################################################################################        
 #####################################################################################  */
	
	[System.NonSerialized]
	public float sellTowerRefundRatio=0.5f;
	
	public static void GainResource(int val, Vector3 v3_pos)
	{
		gameControl.playerResource += val;
		if(onResourceE!=null)
		{
			onResourceE(val, v3_pos, GameControl.BonusAfterDead);
			GameControl.BonusAfterDead = _BonusType.Null;
		}
	}

	public static void SpendResource(int val)
	{
		gameControl.playerResource -= val;
	}

	public static void SpendResource(int[] val)
	{
		gameControl.playerResource -= val[0];
	}

	public static void SetResourceVal(int resource)
	{
		gameControl.playerResource = resource;
	}

	public static int GetResourceVal()
	{
		return gameControl.playerResource;
	}

	public static void AddResourceVal(int resource)
	{
		gameControl.playerResource += resource;
	}

	public static void SpendCrystal(int crystal_type)
	{
		if(crystal_type == 1)//Chemical subtance
		{
			DecNumberPouch();
		}
		else if(crystal_type == 2)//Poison
		{
			DecNumberFeather();
		}
		else if(crystal_type == 3)//Multicolored vial
		{
			DecNumberCrystal();
		}
		else if(crystal_type == 4)//Gear
		{
			DecNumberGear();
		}
		else if(crystal_type == 5)//Mainspring
		{
			DecNumberBarrel();
		}
		else if(crystal_type == 6)//Bevel gear
		{
			DecNumberSpring();
		}
	}

	public static bool HaveSufficientResource(int val)
	{
		if(gameControl.playerResource >= val)//gold
		{
			return true;
		}
		else if(gameControl.playerResource >= val)//gem
		{
			return true;
		}
		return false;
	}

	public static bool HaveSufficientResource(int[] vals)
	{
		if(gameControl.playerResource >= vals[0])//gold
		{
			return true;
		}
		else if(gameControl.playerResource >= vals[0])//gem
		{
			return true;
		}
		return false;
	}
	
	public static float GetSellTowerRefundRatio()
	{
		return gameControl.sellTowerRefundRatio;
	}

	//
	//ADDITIONAL METHOD
	//
	public static void GradualPause() {
	}

	public static void GradualResume() {
	}
	
	[System.NonSerialized]
	float buildingBarWidthModifier=1f;
	[System.NonSerialized]
	float buildingBarHeightModifier=10;
	[System.NonSerialized]
	Vector3 buildingBarPosOffset=new Vector3(0, -1, 1);
	
	public static bool CheckTowerToUpgrade(int TowProtocolID)
	{
		if((TowProtocolID == 1)||(TowProtocolID == 7)||(TowProtocolID == 21))
		{
			if(BuildManager.numberCrystal != 1)	return false;
		}
		if((TowProtocolID == 2)||(TowProtocolID == 8)||(TowProtocolID == 24))
		{
			if(BuildManager.numberCrystal != 2)	return false;
		}
		if((TowProtocolID == 3)||(TowProtocolID == 9)||(TowProtocolID == 19))
		{
			if(BuildManager.numberCrystal != 3)	return false;
		}
		if((TowProtocolID == 4)||(TowProtocolID == 10)||(TowProtocolID == 27))
		{
			if(BuildManager.numberCrystal != 4)	return false;
		}
		if((TowProtocolID == 5)||(TowProtocolID == 11)||(TowProtocolID == 29))
		{
			if(BuildManager.numberCrystal != 5)	return false;
		}
		if((TowProtocolID == 6)||(TowProtocolID == 12)||(TowProtocolID == 26))
		{
			if(BuildManager.numberCrystal != 6)	return false;
		}
		if((TowProtocolID == 13)&&(BuildManager.numberCrystal != 2)&&(BuildManager.numberCrystal != 3))
		{
			return false;
		}
		if((TowProtocolID == 14)&&(BuildManager.numberCrystal != 1)&&(BuildManager.numberCrystal != 3))
		{
			return false;
		}
		if((TowProtocolID == 15)&&(BuildManager.numberCrystal != 1)&&(BuildManager.numberCrystal != 2))
		{
			return false;
		}
		if((TowProtocolID == 16)&&(BuildManager.numberCrystal != 5)&&(BuildManager.numberCrystal != 6))
		{
			return false;
		}
		if((TowProtocolID == 17)&&(BuildManager.numberCrystal != 4)&&(BuildManager.numberCrystal != 6))
		{
			return false;
		}
		if((TowProtocolID == 18)&&(BuildManager.numberCrystal != 4)&&(BuildManager.numberCrystal != 5))
		{
			return false;
		}
		//Больше башен нету
		if((TowProtocolID == 33)||(TowProtocolID == 35)||(TowProtocolID == 31)||(TowProtocolID == 39)||(TowProtocolID == 41)||(TowProtocolID == 37)||(TowProtocolID == 34)||(TowProtocolID == 36)||(TowProtocolID == 32)||(TowProtocolID == 40)||(TowProtocolID == 42)||(TowProtocolID == 38))
		{
			return false;
		}
		//****
		int tower_result_open = 0;
		switch(TowProtocolID)
		{
		case 0:
			if(BuildManager.numberCrystal == 1)tower_result_open = 1;
			if(BuildManager.numberCrystal == 2)tower_result_open = 2;
			if(BuildManager.numberCrystal == 3)tower_result_open = 3;
			if(BuildManager.numberCrystal == 4)tower_result_open = 4;
			if(BuildManager.numberCrystal == 5)tower_result_open = 5;
			if(BuildManager.numberCrystal == 6)tower_result_open = 6;
			break;
		case 1:			
			tower_result_open = 7;
			break;
		case 7:
			tower_result_open = 13;
			break;
		case 13:
			if(BuildManager.numberCrystal == 3)	{tower_result_open = 19;}
			else	{tower_result_open = 20;}
			break;
		case 19:
			tower_result_open = 31;
			break;			
		case 20:
			tower_result_open = 32;
			break;
		case 2:			
			tower_result_open = 8;
			break;
		case 8:
			tower_result_open = 14;
			break;
		case 14:
			if(BuildManager.numberCrystal == 1)	{tower_result_open = 21;}
			else	{tower_result_open = 22;}
			break;
		case 21:
			tower_result_open = 33;
			break;			
		case 22:
			tower_result_open = 34;
			break;
		case 3:
			tower_result_open = 9;
			break;
		case 9:
			tower_result_open = 15;
			break;
		case 15:
			if(BuildManager.numberCrystal == 1)	{tower_result_open = 23;}
			else	{tower_result_open = 24;}
			break;
		case 23:
			tower_result_open = 35;
			break;			
		case 24:
			tower_result_open = 36;
			break;
		case 4:
			tower_result_open = 10;
			break;
		case 10:
			tower_result_open = 16;
			break;
		case 16:
			if(BuildManager.numberCrystal == 5)	{tower_result_open = 25;}
			else	{tower_result_open = 26;}
			break;
		case 25:
			tower_result_open = 37;
			break;			
		case 26:
			tower_result_open = 38;
			break;
		case 5:
			tower_result_open = 11;
			break;
		case 11:
			tower_result_open = 17;
			break;
		case 17:
			if(BuildManager.numberCrystal == 4)	{tower_result_open = 27;}
			else	{tower_result_open = 28;}
			break;
		case 27:
			tower_result_open = 39;
			break;			
		case 28:
			tower_result_open = 40;
			break;			
		case 6:
			tower_result_open = 12;
			break;
		case 12:
			tower_result_open = 18;
			break;
		case 18:
			if(BuildManager.numberCrystal == 5)	{tower_result_open = 29;}
			else	{tower_result_open = 30;}
			break;
		case 29:
			tower_result_open = 41;
			break;			
		case 30:
			tower_result_open = 42;
			break;			
		}
		//****
		if(PlayerPrefs.GetInt(GameControl.gameSlot + "_tower_open_" + tower_result_open) != 1)
		{
			return false;
		}
		return true;
	}
}
