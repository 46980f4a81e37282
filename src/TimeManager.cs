/*
 * Runs the game's timed locks. Once one of the GameStatus flags is set, it stays set for a fixed
 * time, and then this component clears it and restores its counter. When the round-result lock's 2
 * seconds run out, it also settles the round: it draws the enemy's next choice and moves the game
 * to walk, pregameover or fight depending on HP.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour 
{
	public GameObject mainCamera;
	float CD1 = 0.5f;
	float CD2 = 0.5f;
	float CD3 = 2f;
	float CD4 = 0.5f;

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		// 遮断到漫画的passive更新
		if( GameStatus.blackInLocked == true )
		{
			// blackInLocked stays true for 0.5 s, which gives Transing time to see it while idle.
			this.CD1 -= Time.deltaTime;
			// 到时间重置，遮断带有动作效果
			if( this.CD1 <= 0 )
			{
				GameStatus.blackInLocked = false;
				this.CD1 = 0.5f;
			}
		}

		// 遮断到漫画的active更新
		if( GameStatus.superBlackInLocked == true )
		{
			this.CD2 -= Time.deltaTime;
			// 到时间重置，遮断带有动作效果
			if( this.CD2 <= 0 )
			{
				GameStatus.superBlackInLocked = false;
				this.CD2 = 0.5f;
			}
		}

		// 等待回合更新
		if( GameStatus.showRoundResultLocked ==  true )
		{
			this.CD3 -= Time.deltaTime;
			// 到时间重置，转移至下回合
			if( this.CD3 <= 0 )
			{
				// 写在这里是为了防止其被重复操作

				// 重置解锁
				GameStatus.showRoundResultLocked = false;
				// 更改前回合出的拳
				GameStatus.enemyPreviousChoice = GameStatus.enemyChoice;
				// 重新选取一个拳
				GameStatus.enemyChoice = Mathf.CeilToInt( UnityEngine.Random.Range(0.0f, 3.0f) );
				// 防止重复（应该不会重复吧…）

				if( GameStatus.enemyChoice == GameStatus.enemyPreviousChoice )
					 GameStatus.enemyChoice = Mathf.CeilToInt( UnityEngine.Random.Range(0.0f, 3.0f) );

				// 胜利判断
				if( GameStatus.enemyHP <= 0 )
				{
					// Enemy HP is tested first, so if both sides reach zero in the same round it
					// counts as a win.
					GameStatus.currentSceneState = GameStatus.sceneState.walk;
					// 删除最后BOSS（其实应该能与战败Boss合并的，但是我懒得改了）
					GameStatus.deleteEnemyBodyFlag = GameStatus.currentFightStageId;
					// 背景音乐切换！
					switch( GameStatus.currentSceneId )
					{
						case 1:     ScriptAction.changeBGM(7);      break;
						case 2:     ScriptAction.changeBGM(3);      break;
						case 3:     ScriptAction.changeBGM(4);      break;
						case 4:     ScriptAction.changeBGM(5);      break;
					}
					// `<<` binds tighter than `|`, so bit 9 + currentSceneId is added to 288; for
					// example, scene 2 gives 288 | 2048 = 2336.
					this.mainCamera.GetComponent<Camera>().cullingMask = 288 | 1 << (9 + GameStatus.currentSceneId);

				}
				// 失败判断
				else if( GameStatus.playerHP <= 0 )
				{
					GameStatus.currentSceneState = GameStatus.sceneState.pregameover;
					// 背景音乐切换！
					ScriptAction.changeBGM(7);
					ScriptAction.playSound(2);
				}
				else
				{
					GameStatus.currentSceneState = GameStatus.sceneState.fight;
					// On stage 15 the fight continues without saving.
					if (GameStatus.currentFightStageId != 15) ScriptAction.saveGame();
				}

				// 重置CD
				this.CD3 = 2;
			}
		}

		// gameover输出联系更新
		if( GameStatus.gameOverStart == true )
		{
			this.CD4 -= Time.deltaTime;
			// 到时间重置，遮断带有动作效果
			if( this.CD4 <= 0 )
			{
				GameStatus.gameOverStart = false;
				this.CD4 = 0.5f;
			}
		}
	}
}
