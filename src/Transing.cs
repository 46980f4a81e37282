/*
 * Plays the black-in transition on this object's SpriteRenderer whenever GameStatus.blackInLocked
 * is seen while idle. The scene state at that moment sets the length and shape of the transition.
 * Most states get a 2-second white-black-white fade. The mind-reading state gets a short fade to
 * black, then a transparent gap as long as the current stage's wait plus 2.2 seconds, then a fade
 * back to white. Update counts CD down and goes back to idle once it drops below zero.
 */
using UnityEngine;

public class Transing : MonoBehaviour
{
	// 转场状态
	private transingStatus ts1 = transingStatus.notTransing;
	// 转场类型
	private transingType tt1;
	// CD结算用变量
	private float CD;
	// 读心战斗总时间
	private float t;

	enum transingStatus
	{
		notTransing,
		blackingIn,
		blackingOut
	}

	enum transingType
	{
		scenejump,
		readmind
	}

	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
		// 判断部分
		// ----------------------------------
		// 如果当前处于非转场状态
		if( ts1 == transingStatus.notTransing ) 
		{
			// 若检查到转场开始符…
			if( GameStatus.blackInLocked )
			{
				// 根据当前状态设定…
				switch( GameStatus.currentSceneState  )
				{
					// 在场景中跳转。规定CD = 2秒
					case GameStatus.sceneState.scenejump :
						this.CD = 2;
						this.tt1 = transingType.scenejump;
						break;
					// 在出故事前的跳转：2秒
					case GameStatus.sceneState.showstory :
						this.CD = 2;
						this.tt1 = transingType.scenejump;
						break;
					// 在出读心黑转前
					case GameStatus.sceneState.readmind:
						// Stage ids are one-based here, so stage 1 reads stageList[0].
						this.t = MapBank.myMap.stageList[GameStatus.currentFightStageId-1].waitSeconds;
						this.CD = this.t + 3;
						this.tt1 = transingType.readmind;
						break;
					// 通常情况都是2秒，在游戏中只有上面是2秒以外的情况。
					default:
						this.CD = 2;
						this.tt1 = transingType.scenejump;
						break;
				}

				// 开始转场
				this.ts1 = transingStatus.blackingIn;
			}
		}

		// 转场中，转至黑场
		else if( this.ts1 == transingStatus.blackingIn )
		{
			// CD进度条而已
			this.CD -= Time.deltaTime;

			// 普通转场（2秒转场）
			switch( this.tt1 )
			{
				case transingType.scenejump:			
					// 输出部分（非常简单…）
					// ----------
					// 开始转黑(消耗1.0过渡到黑色)
					if( this.CD >= 1 )
					{
						// CD 2 to 1 maps each channel from 1 to 0 (white to black), then CD 1 to 0
						// maps it back to white.
						this.gameObject.GetComponent<SpriteRenderer>().color = new Color((this.CD - 1), (this.CD - 1), (this.CD - 1));
					}
					// 转黑完成（剩余CD消耗转黑色）
					else if( this.CD >= 0 )
					{
						this.gameObject.GetComponent<SpriteRenderer>().color = new Color((1-this.CD), (1-this.CD), (1-this.CD));
					}
					// CD转满以后，回到非转场状态
					else
					{
						this.ts1 = transingStatus.notTransing;
					}
					break;
				
				case transingType.readmind:
					// 输出部分（比较复杂）
					// ----------

					// 开始转黑，与普通转场一样… 消耗CD=2.6秒
					if( this.CD >= this.t + 2.6f )
					{	
						// With t = 5, CD starts at 8. From 8 to 7.6 it fades to black, from 7.6 to
						// 0.4 it is fully transparent for 7.2 s, and the last 0.4 s return it to
						// white.
						this.gameObject.GetComponent<SpriteRenderer>().color = new Color((this.CD - this.t - 2.6f)*2.5f, (this.CD - this.t - 2.6f)*2.5f , (this.CD - this.t - 2.6f)*2.5f);
					}
					// 透明化，出黑场
					else if( this.CD >= 0.4f )
					{
						this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
					}
					// 回变白场（无人注意）
					else if( this.CD >= 0 )
					{
						this.gameObject.GetComponent<SpriteRenderer>().color = new Color((0.4f-this.CD)*2.5f, (0.4f-this.CD)*2.5f, (0.4f-this.CD)*2.5f);
					}
					else
					{
						this.ts1 = transingStatus.notTransing;
					}
					break;
			}
		}
    }
}
