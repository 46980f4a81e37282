/*
 * A static script layer that runs the game by writing ids and flags into GameStatus and MapBank,
 * not by touching scene objects; MonoBehaviour managers such as SoundManager, StoryManager and
 * SignalManager poll those flags each frame and clear them. doScriptAction turns a numeric action
 * id plus a coefficient into scene jumps, stories, fights, read-mind mode, music and volume
 * changes. checkFightRound scores a rock/paper/scissor round and passes a win, draw or loss code
 * to calcHP. saveGame and loadGame store and restore progress in PlayerPrefs, and loadGame also
 * re-raises music requests and fade locks so the frame loop resumes from the loaded state.
 */
using UnityEngine;

public class ScriptAction {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// coef is the action's argument: a scene id for 1, a story id for 2, a stage id for 4, a BGM
	/// id for 11 and a volume for 12. Ids with no case, and case 3, do nothing.
	/// </summary>
	public static void doScriptAction(int id, int coef){
		// These counters are used only by the loops in case 6.
		int temp1 = 0;
		int temp2 = 0;
		switch(id){
		case 1:
			//jump to other scene
			jumpToScene(coef);
			break;
		case 2:
			//play story
			playStory(coef);
			break;
		case 3:
			//完成战斗后的事件
			break;
		case 4:
			//goto fight
			gotoFight(coef);
			break;
		case 5:
			//读心
			GameStatus.currentSceneState = GameStatus.sceneState.readmind;
			GameStatus.readMindStart = true;
			GameStatus.enemyTransparentStart = true;
			GameStatus.blackInLocked = true;
			GameStatus.hideDamageStart = true;
			break;
		case 6:
			//在读心场景点击重来按钮
			GameStatus.playerHP = GameStatus.playerHPMAX;
			// On Windows the flag is left unchanged, so the ad revive is re-armed only on other
			// platforms.
			if(!GameStatus.isInWindows){
				GameStatus.haveWatchedAD = false;
			}
			// enemyId holds 1-based stage ids, so an entry of 3 revives enemyExist[2]; enemyNum
			// limits how many entries are read.
			for(temp1=1;temp1<=MapBank.myMap.sceneList[GameStatus.currentSceneId].enemyNum;temp1++){
				GameStatus.enemyExist[MapBank.myMap.sceneList[GameStatus.currentSceneId].enemyId[temp1-1]-1] = true;
			}
			if(GameStatus.currentSceneId ==1){
				changeBGM(7);
			}
			// sceneList is indexed by scene id, as with currentSceneId, so indexes 1 to 4 are
			// scenes 1 to 4, each with a 10 by 10 cell grid.
			for(temp1 = 1; temp1 <= 10; temp1 ++){
				for(temp2 = 1; temp2 <= 10; temp2 ++){
					MapBank.myMap.sceneList[1].cellFunctionExist[temp1-1,temp2-1] = true;
					MapBank.myMap.sceneList[2].cellFunctionExist[temp1-1,temp2-1] = true;
					MapBank.myMap.sceneList[3].cellFunctionExist[temp1-1,temp2-1] = true;
					MapBank.myMap.sceneList[4].cellFunctionExist[temp1-1,temp2-1] = true;
				}
			}
			// The recursive call is the same as jumpToScene(currentSceneId). It comes after the
			// resets so that the reloaded scene sees the respawned enemies and the re-armed cells.
			doScriptAction(1, GameStatus.currentSceneId);
			break;
		case 7:
			//战斗失败广告回血
			GameStatus.playerHP = GameStatus.playerHPMAX;
			GameStatus.playerMP = GameStatus.playerMPMAX;
			changeBGM(1);
			GameStatus.currentSceneState = GameStatus.sceneState.reviveatonce;
			GameStatus.haveWatchedAD = true;
			break;
		case 8:
			//隐藏空气墙
			hideAirwall();
			break;
		case 9:
			//下落
			GameStatus.signalFallStart = true;
			break;
		case 10:
			//面具开动
			GameStatus.finalBossMaskFallStart = true;
			ScriptAction.playStory (39);
			break;
		case 11:
			//更变BGM
			changeBGM(coef);
			break;
		case 12:
			//更变音量
			changeVolume(coef);
			break;
		}
	}

	public static void jumpToScene(int id){
		// Both fade locks are set together with the target id. currentSceneId changes at once, so
		// anything that reads it afterwards, such as saveGame, already sees the new scene.
		GameStatus.blackInLocked = true;
		GameStatus.superBlackInLocked = true;
		GameStatus.sceneJumpId = id;
		GameStatus.currentSceneId = id;
		GameStatus.currentSceneState = GameStatus.sceneState.scenejump;
	}

	/// <summary>
	/// A story starts only when the current cell still has its function, or the player is not
	/// walking, or the story is a wall story. StoryManager picks the story up from storyStart, and
	/// this method applies page 1's music and sound itself.
	/// </summary>
	public static void playStory(int id){
		//如果在非cell角上，并且不是walk状态，不触发story剧情
		int tempi = GameStatus.currentSceneId;
		// Story ids are 1-based, so story id 1 is storyList[0]. The row and column index the
		// scene's cellFunctionExist grid.
		if(MapBank.myMap.sceneList[tempi].cellFunctionExist[GameStatus.currentCoordinateRow,GameStatus.currentCoordinateCol] 
			|| GameStatus.currentSceneState!=GameStatus.sceneState.walk || MapBank.myMap.storyList[id-1].isWallStory){
			GameStatus.storyStart = true;
			GameStatus.currentStoryId = id;
			GameStatus.currentStoryPage = 1;
			// A music or sound id of 0 means the current audio is left alone. changeBGM also does
			// nothing if the track is already playing.
			if(MapBank.myMap.storyList[GameStatus.currentStoryId-1].playMusicId[0]>0){
				changeBGM(MapBank.myMap.storyList[GameStatus.currentStoryId-1].playMusicId[0]);
			}
			if(MapBank.myMap.storyList[GameStatus.currentStoryId-1].playSoundId[0]>0){
				playSound(MapBank.myMap.storyList[GameStatus.currentStoryId-1].playSoundId[0]);
			}
			GameStatus.currentSceneState = GameStatus.sceneState.showstory;
			//写在这里是为了防止那个story加错，非cell加bk jump
			if(MapBank.myMap.storyList[id-1].isBlackTransing[0]){
				GameStatus.blackInLocked = true;
				GameStatus.superBlackInLocked = true;
			}

		}
	}
	public static void storyNextPage(int id){
	}
	/// <summary>
	/// Only stages whose enemy is still alive start a fight. The state is set to fight before
	/// saveGame runs, so the save records _gamestate 2. Stage 15 plays BGM 6 and is not saved;
	/// every other stage plays BGM 1 and saves.
	/// </summary>
	public static void gotoFight(int id){
		if(GameStatus.enemyExist[id-1]){
			GameStatus.enemyHP = MapBank.myMap.stageList[id-1].enemyHP;
			GameStatus.currentFightStageId = id;
			GameStatus.currentSceneState = GameStatus.sceneState.fight;
			if(GameStatus.currentFightStageId == 15){
				changeBGM(6);
			}else{
				changeBGM(1);
				saveGame();
			}
		}
	}

	/// <summary>
	/// Choices 1, 2 and 3 act as rock, paper and scissor. For example, enemy 1 against player 2
	/// gives calcHP(1), a player win. If either choice is outside 1 to 3, calcHP is skipped, but
	/// the state change and the flags below still apply.
	/// </summary>
	public static void checkFightRound(){
		GameStatus.currentSceneState = GameStatus.sceneState.fightround;
		GameStatus.showRoundResultLocked = true;
		switch (GameStatus.enemyChoice){
		case 1:
			switch(GameStatus.playerChoice){
			case 1:
				calcHP(0);
				break;
			case 2:
				calcHP(1);
				break;
			case 3:
				calcHP(-1);
				break;
			}
			break;
		case 2:
			switch(GameStatus.playerChoice){
			case 1:
				calcHP(-1);
				break;
			case 2:
				calcHP(0);
				break;
			case 3:
				calcHP(1);
				break;
			}
			break;
		case 3:
			switch(GameStatus.playerChoice){
			case 1:
				calcHP(1);
				break;
			case 2:
				calcHP(-1);
				break;
			case 3:
				calcHP(0);
				break;
			}
			break;
		}
		// Reading the mind is allowed again in the next round.
		GameStatus.hasReadMindInThisRound = false;

	}

	/// <summary>
	/// A result of -1 (loss) costs the player 1 HP and gives 3 MP, 0 (draw) gives 3 MP, and 1 (win)
	/// costs the enemy 1 HP and gives 6 MP. previousMP is saved first so the MP bar animation knows
	/// its starting value.
	/// </summary>
	private static void calcHP(int result){
		GameStatus.previousMP = GameStatus.playerMP;
		switch(result){
		case -1:
			GameStatus.playerHP -= 1;
			GameStatus.playerMP += 3;
			GameStatus.previousResult = -1;
			GameStatus.playerGetDamageFlag = true;
			break;
		case 0:
			GameStatus.playerMP += 3;
			GameStatus.previousResult = 0;
			break;
		case 1:
			GameStatus.enemyHP -=1;
			GameStatus.playerMP += 6;
			GameStatus.previousResult = 1;
			GameStatus.enemyGetDamageFlag = true;
			break;
		}
		// The clamp is applied after the gain. For example, 16 MP plus a 6 MP win makes 22, which
		// is cut to an 18 MP maximum.
		if(GameStatus.playerMP > GameStatus.playerMPMAX){
			GameStatus.playerMP = GameStatus.playerMPMAX;
		}
		GameStatus.mpBarChangeStart = true;
	}

	/// <summary>
	/// If id is not the current track, it flags id to play and every other slot of the seven to
	/// stop, then raises musicStatusChanged for SoundManager. An id outside 1 to 7 stops all seven
	/// slots and plays none, but currentBGMId still changes.
	/// </summary>
	public static void changeBGM(int id){
		if(id!=GameStatus.currentBGMId){
			GameStatus.currentBGMId = id;
			for(int i=1;i<=7;i++){
				if(i==id){
					GameStatus.musicPlay[i-1] = true;
				}else{
					GameStatus.musicStop[i-1] = true;
				}
			}
			GameStatus.musicStatusChanged = true;
		}

	}

	/// <summary>
	/// v is clamped to 0 to 1 (for example, 1.4 becomes 1) and stored for the current BGM slot
	/// only, so currentBGMId must be between 1 and 7.
	/// </summary>
	public static void changeVolume(float v){
		if(v>1f){
			v = 1f;
		}
		if(v<0f){
			v = 0f;
		}
		GameStatus.musicVolume[GameStatus.currentBGMId-1] = v;
	}

	/// <summary>
	/// Sound ids are 1-based; SoundManager plays soundList[id-1] on its next Update.
	/// </summary>
	public static void playSound(int id){
		GameStatus.soundPlayStart[id-1] = true;
	}

	/// <summary>
	/// Restores the new-game state: all 15 enemies alive, 3 HP, 18 MP and re-armed cells. It then
	/// raises reset flags that the object managers, such as SignalManager and StoryManager, consume
	/// on their next frame.
	/// </summary>
	public static void resetGame(){
		//开删！
		GameStatus.isHidingEnemyResetting = true;
		for(int i=1;i<=15;i++){
			GameStatus.enemyExist[i-1] = true;
		}
		GameStatus.playerHP = 3;
		GameStatus.playerMP = 18;
		for(int i=1;i<=10;i++){
			for(int j=1;j<=10;j++){
				MapBank.myMap.sceneList[1].cellFunctionExist[i-1,j-1] = true;
				MapBank.myMap.sceneList[2].cellFunctionExist[i-1,j-1] = true;
				MapBank.myMap.sceneList[3].cellFunctionExist[i-1,j-1] = true;
				MapBank.myMap.sceneList[4].cellFunctionExist[i-1,j-1] = true;
			}
		}
		GameStatus.airwallResetStart = true;
		GameStatus.airwallHasHidden = false;
		GameStatus.signalResetStart = true;
		GameStatus.signalHasFallen = false;
		GameStatus.gameAtBeginning = true;
		GameStatus.isOnPauseMenu = false;
		GameStatus.finalBossMaskResetStart = true;
		GameStatus.storyPicResetStart = true;
	}
	public static void saveGame(){
		PlayerPrefs.SetInt("_currentVersion", GameStatus.currentBundleVersion);
		// _gamestate is written only for walk or showstory (1) and fight (2); any other state
		// leaves the earlier stored value in place.
		if(GameStatus.currentSceneState == GameStatus.sceneState.walk ||
		   	GameStatus.currentSceneState == GameStatus.sceneState.showstory){
			PlayerPrefs.SetInt("_gamestate",1);
		}else if(GameStatus.currentSceneState == GameStatus.sceneState.fight){
			PlayerPrefs.SetInt("_gamestate",2);
		}
		PlayerPrefs.SetInt("_sceneId",GameStatus.currentSceneId);
		PlayerPrefs.SetInt("_row",GameStatus.currentCoordinateRow);
		PlayerPrefs.SetInt("_col",GameStatus.currentCoordinateCol);
		// The direction is stored as 0 to 3 for east, south, west and north; loadGame maps these
		// back to camera yaws of 90, 180, 270 and 0.
		switch(GameStatus.currentFaceDirection){
		case GameStatus.faceDirection.east:
			PlayerPrefs.SetInt("_direction",0);
			break;
		case GameStatus.faceDirection.south:
			PlayerPrefs.SetInt("_direction",1);
			break;
		case GameStatus.faceDirection.west:
			PlayerPrefs.SetInt("_direction",2);
			break;
		case GameStatus.faceDirection.north:
			PlayerPrefs.SetInt("_direction",3);
			break;
		}
		int ii;
		int bb = 0;
		// Enemy i is stored in bit i-1. For example, if only enemies 1 and 3 are alive, bb is
		// binary 101, which is 5. Fifteen bits fit in an int.
		for(ii=1;ii<=15;ii++){
			if(GameStatus.enemyExist[ii-1] == true){
				bb |= (1<<(ii-1));
			}
		}
		PlayerPrefs.SetInt("_enemyExist",bb);
		PlayerPrefs.SetInt("_currentFightStageId",GameStatus.currentFightStageId);
		PlayerPrefs.SetInt("_enemyHP",GameStatus.enemyHP);
		PlayerPrefs.SetInt("_playerHP",GameStatus.playerHP);
		PlayerPrefs.SetInt("_playerMP",GameStatus.playerMP);
		// Booleans are stored as 1 or 0 because PlayerPrefs has no bool type.
		if(GameStatus.haveWatchedAD){
			PlayerPrefs.SetInt("_haveWatchedAD",1);
		}else{
			PlayerPrefs.SetInt("_haveWatchedAD",0);
		}
		if(GameStatus.airwallHasHidden){
			PlayerPrefs.SetInt("_airwallHasHidden",1);
		}else{
			PlayerPrefs.SetInt("_airwallHasHidden",0);
		}
		if(GameStatus.signalHasFallen){
			PlayerPrefs.SetInt("_signalHasFallen",1);
		}else{
			PlayerPrefs.SetInt("_signalHasFallen",0);
		}
	}
	/// <summary>
	/// There are three branches. With no save or a version of 0 or less, play starts in scene 1
	/// with story 1. A save at version 2 or lower that is still in scene 1 or below also restarts
	/// with story 1. Any other save restores position, enemies, stats and state.
	/// </summary>
	public static void loadGame(){
		//read save from PlayerPrefs
		if (PlayerPrefs.GetInt ("_currentVersion") <= 0 
		   || !PlayerPrefs.HasKey ("_currentVersion")) {
			// GetInt returns 0 for a missing key, so the first test already covers a missing save.
			GameStatus.gameAtBeginning = true;
			GameStatus.currentSceneId = 1;
			playStory (1);
		} else if (PlayerPrefs.GetInt ("_currentVersion") <= 2 
				   && PlayerPrefs.GetInt ("_sceneId") <= 1) {
			//这是为了保证2.0.4到2.1.0能马上看到剧情
			GameStatus.gameAtBeginning = true;
			GameStatus.currentSceneId = 1;
			playStory (1);
		} else {
			//normal load
			//太空包
			MapBank.myMap.sceneList[1].cellFunctionExist[7,3] = false;
			GameStatus.currentSceneId = PlayerPrefs.GetInt("_sceneId");
			GameStatus.currentCoordinateRow = PlayerPrefs.GetInt("_row");
			GameStatus.currentCoordinateCol = PlayerPrefs.GetInt("_col");
			switch(PlayerPrefs.GetInt("_direction")){
			case 0:
				GameStatus.currentFaceDirection = GameStatus.faceDirection.east;
				GameStatus.currentCameraRotation = Quaternion.Euler(0f,90f,0f);
				break;
			case 1:
				GameStatus.currentFaceDirection = GameStatus.faceDirection.south;
				GameStatus.currentCameraRotation = Quaternion.Euler(0f,180f,0f);
				break;
			case 2:
				GameStatus.currentFaceDirection = GameStatus.faceDirection.west;
				GameStatus.currentCameraRotation = Quaternion.Euler(0f,270f,0f);
				break;
			case 3:
				GameStatus.currentFaceDirection = GameStatus.faceDirection.north;
				GameStatus.currentCameraRotation = Quaternion.Euler(0f,0f,0f);
				break;
			}
			int ii,bb;
			// This decodes the bitmask written by saveGame; a clear bit means that enemy was
			// defeated.
			bb = PlayerPrefs.GetInt("_enemyExist");
			for(ii=1;ii<=15;ii++){
				if((bb&(1<<(ii-1)))==0){
					GameStatus.enemyExist[ii-1] = false;
				}else{
					GameStatus.enemyExist[ii-1] = true;
				}
			}
			// When enemy 1 is gone, cell [5,3] of scene 1 is disabled as well.
			if(GameStatus.enemyExist[0] == false){
				//太空包
				MapBank.myMap.sceneList[1].cellFunctionExist[5,3] = false;
			}

			GameStatus.currentFightStageId = PlayerPrefs.GetInt("_currentFightStageId");
			GameStatus.enemyHP = PlayerPrefs.GetInt("_enemyHP");
			GameStatus.playerHP = PlayerPrefs.GetInt("_playerHP");
			GameStatus.playerMP = PlayerPrefs.GetInt("_playerMP");
			if(PlayerPrefs.GetInt("_haveWatchedAD")==1){
				GameStatus.haveWatchedAD = true;
			}else{
				// A stored 0 on Windows still counts as having watched the ad.
				if(SystemInfo.operatingSystemFamily == OperatingSystemFamily.Windows){
					//在windows上视为已看过广告
					GameStatus.haveWatchedAD = true;
				}else{
					GameStatus.haveWatchedAD = false;
				}
			}
			// Each persistent flag is set together with its start flag. Because signalHasFallen is
			// already true when SignalManager sees signalFallStart, the signal is moved into place
			// without playing its sound.
			if(PlayerPrefs.GetInt("_airwallHasHidden")==1){
				GameStatus.airwallHasHidden = true;
				GameStatus.airwallHideStart = true;
			}else{
				GameStatus.airwallHasHidden = false;
			}
			if(PlayerPrefs.GetInt("_signalHasFallen")==1){
				GameStatus.signalHasFallen = true;
				GameStatus.signalFallStart = true;
			}else{
				GameStatus.signalHasFallen = false;
			}


			// Walking resumes with the scene's music. Scene 4 chooses track 3 for columns up to 2
			// and track 5 for the others.
			if(PlayerPrefs.GetInt("_gamestate") == 1){
				GameStatus.currentSceneState = GameStatus.sceneState.walk;
				switch (GameStatus.currentSceneId){
				case 1:
					changeBGM(7);
					//新手教学一定在第一排
					if(GameStatus.enemyExist[1] && GameStatus.currentCoordinateRow == 3 && GameStatus.currentCoordinateCol < 3){
						GameStatus.currentCoordinateCol = 3;
					}
					break;
				case 2:
					changeBGM(3);
					break;
				case 3:
					changeBGM(4);
					break;
				case 4:
					if(GameStatus.currentCoordinateCol<=2){
						changeBGM(3);
					}
					else{
						changeBGM(5);
					}
					break;
				}
			}else if(PlayerPrefs.GetInt("_gamestate")==2){
				// A saved fight resumes in preprefight with fight music. Stage 2 also forces row
				// 3, column 2, facing west with yaw 270.
				if(GameStatus.currentFightStageId ==2){
					//新手教程一定在这个位置
					GameStatus.currentCoordinateRow = 3;
					GameStatus.currentCoordinateCol = 2;
					GameStatus.currentFaceDirection = GameStatus.faceDirection.west;
					GameStatus.currentCameraRotation = Quaternion.Euler(0f,270f,0f);
				}
				GameStatus.currentSceneState = GameStatus.sceneState.preprefight;
				changeBGM(1);
			}
			// These locks are set on every normal load. If _gamestate is neither 1 nor 2,
			// currentSceneState is not changed here.
			GameStatus.blackInLocked = true;
			GameStatus.superBlackInLocked = true;
			GameStatus.isLoadingEnemySprite = true;
		}
	}
	/// <summary>
	/// This only raises the flag; the object that owns the air wall does the hiding.
	/// </summary>
	public static void hideAirwall(){
		GameStatus.airwallHideStart = true;
	}
}
