/*
 * Drives the enemy sprites in enemyList, indexed by stage id minus one, from GameStatus flags.
 * Each frame it hides defeated enemies after a load and turns two enemies to the camera rotation
 * in scene 2. It also fades out and saves after a battle marked for deletion, and tints the
 * current enemy on damage. Separately, it runs one of two timed transitions: a darken-and-return
 * on superBlackInLocked, or a read-mind sequence that hides the other enemies and fades the fought
 * one. Start marks all fifteen as existing in GameStatus.enemyExist.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {

	public GameObject[] enemyList = new GameObject[15];
	
	private float CD1 = 1f;
	private float CD2;
	private float CD4;
	private enum transingStatus{
		notTransing,
		sceneJumpBlacking,
		readMindTransparenting
	}
	/// <summary>
	/// Starts as notTransing, the enum's default value.
	/// </summary>
	private transingStatus ts1;
	private bool isdeleting;
	private float t;

	// Use this for initialization
	void Start () {
		for(int i=1;i<=15;i++){
			GameStatus.enemyExist[i-1] = true;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStatus.isLoadingEnemySprite){
			for(int i=1;i<=15;i++){
				if(!GameStatus.enemyExist[i-1]){
				   enemyList[i-1].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
				}
			}
			GameStatus.isLoadingEnemySprite = false;
		}
		
		if(GameStatus.currentSceneId == 2){
			enemyList[4].transform.rotation = GameStatus.currentCameraRotation;
			enemyList[5].transform.rotation = GameStatus.currentCameraRotation;
		}
		
		if(!isdeleting){ 
			// deleteEnemyBodyFlag holds a 1-based stage id, and 0 means no request.
			if(GameStatus.deleteEnemyBodyFlag>0){
				if(MapBank.myMap.stageList[GameStatus.deleteEnemyBodyFlag-1].deleteAndSaveAfterBattle){
				CD4 = 1f;
				isdeleting = true;
				GameStatus.enemyExist[GameStatus.deleteEnemyBodyFlag-1] = false;
				ScriptAction.saveGame();
				}
				if(MapBank.myMap.stageList[GameStatus.deleteEnemyBodyFlag-1].afterEventFunctionId>0){
					ScriptAction.doScriptAction(MapBank.myMap.stageList[GameStatus.deleteEnemyBodyFlag-1].afterEventFunctionId, MapBank.myMap.stageList[GameStatus.deleteEnemyBodyFlag-1].afterEventCoef);
					// If a fade-out was started above, the flag stays set so the else branch can
					// index with it and clear it after the fade. Otherwise it is cleared right
					// after the action.
					if(!isdeleting) GameStatus.deleteEnemyBodyFlag = 0;
				}
			}
		}else{
			CD4 -= Time.deltaTime;
			if(CD4 >=0){
			// Alpha follows CD4 from 1 down to 0 over one second.
			enemyList[GameStatus.deleteEnemyBodyFlag-1].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,CD4);
			}else{
			enemyList[GameStatus.deleteEnemyBodyFlag-1].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
			isdeleting = false;
			GameStatus.deleteEnemyBodyFlag = 0;
			}
		}
		
		if(GameStatus.enemyGetDamageFlag){
			CD1 -= Time.deltaTime;
			if(CD1 > 0.5F){
			// Red and green fall from 1 to 0, tinting the enemy blue, then rise back to white. For
			// example, CD1 0.75 gives (0.5, 0.5, 1).
			enemyList[GameStatus.currentFightStageId-1].GetComponent<SpriteRenderer>().color = new Color((CD1-0.5f)*2f, (CD1-0.5f)*2f, 1f);
			}else if(CD1 > 0f){
			enemyList[GameStatus.currentFightStageId-1].GetComponent<SpriteRenderer>().color = new Color(1f-CD1*2f, 1f-CD1*2f, 1f);
			}else{ 
			CD1 = 1f;
			GameStatus.enemyGetDamageFlag = false;
			}
		}
	
		if(ts1 == transingStatus.notTransing){
			// superBlackInLocked takes priority when both requests are set.
			if(GameStatus.superBlackInLocked){
				CD2 = 2f;
				ts1 = transingStatus.sceneJumpBlacking;
			}else if(GameStatus.enemyTransparentStart){
				t  = MapBank.myMap.stageList[GameStatus.currentFightStageId-1].waitSeconds;
				CD2 = t+3f;
				// Other existing enemies become fully transparent for the whole sequence and are
				// restored to white at its end.
				for(int i=1;i<=15;i++){
				if(GameStatus.enemyExist[i-1] && i!= GameStatus.currentFightStageId)
				enemyList[i-1].GetComponent<SpriteRenderer>().color = new Color(0,0,0,0);
				}
				GameStatus.enemyTransparentStart = false;
				ts1 = transingStatus.readMindTransparenting;
			}
		}else if(ts1 == transingStatus.sceneJumpBlacking){
			CD2 -= Time.deltaTime;
			// Color goes from white to black as CD2 falls from 2 to 1, then back to white by 0.
			// For example, CD2 1.5 and CD2 0.5 both give grey 0.5.
			if(CD2 >= 1f){
				for(int i=1;i<=15;i++){
					if(GameStatus.enemyExist[i-1])
						enemyList[i-1].GetComponent<SpriteRenderer>().color = new Color(CD2-1,CD2-1,CD2-1);
				}
			}else if(CD2 >= 0f){
				for(int i=1;i<=15;i++){
					if(GameStatus.enemyExist[i-1])
						enemyList[i-1].GetComponent<SpriteRenderer>().color = new Color(1f-CD2,1f-CD2,1f-CD2);
				}
			}else{
				ts1 = transingStatus.notTransing;
			}
		}else if(ts1 == transingStatus.readMindTransparenting){
			CD2 -= Time.deltaTime;
			// The first half second holds. Then the fought enemy fades over the next half second:
			// fully for stage 15, and to alpha 0.2 otherwise. For example, CD2 = t+2 gives 1 -
			// 0.5*2*0.8 = 0.2.
			if(CD2 >= t+2.5f){
			}else if(CD2 >= t+2f){
				if(GameStatus.currentFightStageId==15)
				enemyList[GameStatus.currentFightStageId-1].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1 - (t+2.5f-CD2) * 2f);
				else
				enemyList[GameStatus.currentFightStageId-1].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1 - (t+2.5f-CD2) * 2f * 0.8f);
			}else if(CD2 >= 1f){
				// Only stage 15 is forced to 0 during the hold, while other enemies keep alpha
				// 0.2.
				if(GameStatus.currentFightStageId==15)
				enemyList[GameStatus.currentFightStageId-1].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
			}else if(CD2 >= 0.5f){
				// Between CD2 1 and 0.5, alpha returns to 1, from 0 for stage 15 and from 0.2 for
				// others. It then holds for the last half second.
				if(GameStatus.currentFightStageId==15)
				enemyList[GameStatus.currentFightStageId-1].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,(1f-CD2)*2f);
				else
				enemyList[GameStatus.currentFightStageId-1].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,(1f-CD2)*2f*0.8f+0.2f);
			}else if(CD2 >= 0f){
			}else{
				for(int i=1;i<=15;i++){
				if(GameStatus.enemyExist[i-1] && i!= GameStatus.currentFightStageId)
				enemyList[i-1].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
				}
				ts1 = transingStatus.notTransing;
			}
		
		}
	}
}
