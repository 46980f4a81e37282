using UnityEngine;

/// <summary>
/// The game's map: scenes 1 to 4 (index 0 unused), fifteen fight stages (stage id = enemy id) and
/// forty stories. Each scene starts at row 7, column 3, facing north, and its start cell sets the
/// scene's music.
/// </summary>
public partial class Map
{
	public Map(){
		sceneNum = 4;
		sceneList = new MapScene[5];
		for(int i=1;i<=5;i++){
			sceneList[i-1] = new MapScene();
			sceneList[i-1].enemyNum = 0;
		}
		for(int i=1;i<=4;i++){
			sceneList[i].startCoordinateRow = 7;
			sceneList[i].startCoordinateCol = 3;
			sceneList[i].startFaceDirection = GameStatus.faceDirection.north;
			// 4.8 behind the centre of cell [7,3], as Turnandmove places the camera.
			sceneList[i].startPosition = new Vector3(0, (i-1)*-20, -4.8f);
			sceneList[i].startRotation = Quaternion.Euler(0, 0, 0);
		}

		//scene 1: the opening cell story, enemy 1's story, a wall story, the tutorial fight
		room(1,7,3,2,2);
		room(1,6,3,0,0);
		room(1,5,3,2,3);
		addEnemy(1,1);
		room(1,4,3,0,0);
		room(1,3,3,0,0);
		room(1,3,2,4,2);
		room(1,3,1,4,3);
		room(1,3,0,0,0);
		room(1,2,1,4,4);
		room(1,1,1,1,2);
		// Facing east at [6,3] the wall can be tapped, or read with Space or Return.
		sceneList[1].cellEvents[6,3].cellEventList[0].eventNum = 1;
		sceneList[1].cellEvents[6,3].cellEventList[0].clickRange[0] = new Rect(0.3f, 0.2f, 0.4f, 0.6f);
		sceneList[1].cellEvents[6,3].cellEventList[0].eventFunctionId[0] = 2;
		sceneList[1].cellEvents[6,3].cellEventList[0].eventCoef[0] = 4;

		//scene 2
		room(2,7,3,11,3);
		room(2,6,3,4,5);
		room(2,5,3,4,6);
		room(2,4,3,4,7);
		room(2,3,3,4,8);
		room(2,2,3,1,3);

		//scene 3: the signal tower stands beside [4,3]
		room(3,7,3,11,4);
		room(3,6,3,4,9);
		room(3,5,3,9,0);
		room(3,4,3,4,10);
		room(3,3,3,4,11);
		room(3,2,3,4,12);
		room(3,1,3,1,4);

		//scene 4: music 5 east of column 2, music 3 from column 2 west, then the final boss
		room(4,7,3,11,5);
		room(4,6,3,4,13);
		room(4,5,3,8,0);
		room(4,4,3,11,5);
		room(4,4,2,11,3);
		room(4,4,1,4,14);
		room(4,3,1,12,0);
		room(4,2,1,10,0);
		addEnemy(4,15);

		stageNum = 15;
		stageList = new StageInfo[15];
		for(int i=1;i<=15;i++){
			stageList[i-1] = new StageInfo();
		}
		// The final boss: three phases, the last two with their own minds and tricks. Its
		// after-event plays the ending, so it is not deleted and saved.
		stageList[14].enemyHP = 3;
		stageList[14].phaseHPLine[1] = 2;
		stageList[14].phaseHPLine[2] = 1;
		stageList[14].trickMode[1] = 1;
		stageList[14].trickMode[2] = 2;
		for(int i=2;i<=3;i++){
			stageList[14].mindRock[i-1] = new MindScene(3*i-2);
			stageList[14].mindPaper[i-1] = new MindScene(3*i-1);
			stageList[14].mindScissor[i-1] = new MindScene(3*i);
		}
		stageList[14].deleteAndSaveAfterBattle = false;
		stageList[14].afterEventFunctionId = 2;
		stageList[14].afterEventCoef = 40;

		storyNum = 40;
		storyList = new StoryInfo[40];
		for(int i=1;i<=40;i++){
			storyList[i-1] = new StoryInfo();
		}
		//1: the opening, then scene 1
		storyList[0].pages = 3;
		storyList[0].storyPageList[0] = new StoryPage(1,2);
		storyList[0].storyPageList[1] = new StoryPage(3,4);
		storyList[0].storyPageList[2] = new StoryPage(5,6);
		storyList[0].isBlackTransing[1] = true;
		storyList[0].playMusicId[1] = 2;
		storyList[0].playSoundId[1] = 1;
		storyList[0].willJumpAfterStory = true;
		storyList[0].jumpSceneId = 1;
		//2: scene 1's start cell
		storyList[1].isCellStory = true;
		storyList[1].playMusicId[0] = 7;
		//3: enemy 1 steps out
		storyList[2].isCellStory = true;
		storyList[2].isFightStory = true;
		storyList[2].fightIdAfterStory = 1;
		//4: the wall at [6,3] of scene 1
		storyList[3].isWallStory = true;
		//39: the mask falls and the final boss
		storyList[38].isFightStory = true;
		storyList[38].fightIdAfterStory = 15;
		//40: the ending
		storyList[39].willQuitAfterStory = true;
	}

	/// <summary>
	/// Opens the room at row, col of a scene, with the function it runs on arrival; a fight cell's
	/// enemy stands in that scene.
	/// </summary>
	void room(int sceneId, int row, int col, int functionId, int coef){
		sceneList[sceneId].hasRoom[row,col] = true;
		sceneList[sceneId].cellFunctionId[row,col] = functionId;
		sceneList[sceneId].cellCoef[row,col] = coef;
		if(functionId == 4){
			addEnemy(sceneId, coef);
		}
	}

	void addEnemy(int sceneId, int enemyId){
		sceneList[sceneId].enemyId[sceneList[sceneId].enemyNum] = enemyId;
		sceneList[sceneId].enemyNum++;
	}
}
