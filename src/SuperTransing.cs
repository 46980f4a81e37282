/*
 * Fades this object's SpriteRenderer on cues from GameStatus flags. While idle, Update polls two
 * flags to start a timed run, then counts CD down each frame and derives the colour from the time
 * left, going back to idle once CD drops below zero.
 */
using UnityEngine;

public class SuperTransing : MonoBehaviour 
{
	// CD结算用变量
	private float CD;
	// 转场状态
	private transingStatus ts1 = transingStatus.notTransing;

	enum transingStatus
	{
		notTransing,
		blackingIn,
		blackingOut,
		transparentIn,
		transparentOut
	}

	void Start()
    {
        // 无需初始化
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
			if( GameStatus.superBlackInLocked )
			{
				// 开始转场
				this.CD = 2;
				this.ts1 = transingStatus.blackingIn;
			}

			// 若检查到半透明转场开始符…
			if( GameStatus.enemyTransparentStart )
			{
				// 开始半透明转场（变白略作修改，和转至黑场略有不同）
				this.CD = 4;
				// Checked second, so when both flags are set in the same frame the 4-second
				// translucent run wins.
				this.ts1 = transingStatus.transparentIn;
			}
		}

		// 转场中，转至黑场
		else if( this.ts1 == transingStatus.blackingIn )
		{
		    // CD进度条而已
			this.CD -= Time.deltaTime;

			// 输出部分（非常简单）
			// --------
			// 开始转黑(1.0过渡到黑色)
			if( this.CD >= 1 )
			{
				// CD 2 to 1 maps each channel from 1 to 0 (white to black), then CD 1 to 0 maps it
				// back to white.
				this.gameObject.GetComponent<SpriteRenderer>().color = new Color((this.CD - 1), (this.CD - 1), (this.CD - 1));
			}
			// 转黑完成（变白）
			else if( this.CD >= 0 )
			{
				this.gameObject.GetComponent<SpriteRenderer>().color = new Color((1-this.CD), (1-this.CD), (1-this.CD));
			}
			else
			{
				this.ts1 = transingStatus.notTransing;
			}
		}

		// 半透明转场
		else if( this.ts1 == transingStatus.transparentIn )
		{
		    // CD进度条而已
			this.CD -= Time.deltaTime;
			// 输出部分（完全透明99.99%一定能完成…）
			// --------

			// 透明化阶段
			if( this.CD >= 3.5f ) 
			{
				// Alpha falls from 1 at CD 4 to 0.1 at CD 3.5 and stays there until CD 0.5, then
				// climbs back to 1.
				this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1 - (4f-this.CD)*2*0.9f);
			}
			// 透明状态
			else if( this.CD >= 0.5f )
			{
				;
			}
			// 透明结束，变白阶段
			else if( this.CD > 0 )
			{
				this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, (0.5f - this.CD)*2*0.9f+0.1f);
			}
			// CD转满以后，回到非转场状态
			else
			{
				this.ts1 = transingStatus.notTransing;
			}
		}
    }
}
