/*
 * Shows or hides four button sprites every frame by setting their alpha from the scene state and
 * the volume. In the four play states, elements 2 and 3 stay visible, while elements 0 and 1 swap
 * depending on whether GameStatus.globalVolume is above zero. In every other state all four are
 * hidden.
 */
using UnityEngine;

public class SystemBtns : MonoBehaviour
{
	/// <summary>
	/// Update indexes 0 to 3 every frame, so the assigned array must hold at least four objects,
	/// each with a SpriteRenderer.
	/// </summary>
	public GameObject[] soundBtnList = new GameObject[4];

	// Use this for initialization
	void Start()
	{
		// 都先进行透明化处理（不然会感觉不舒服）
		this.soundBtnList[0].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		this.soundBtnList[1].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		this.soundBtnList[2].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		this.soundBtnList[3].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
	}
	
	// Update is called once per frame
	void Update()
	{
		// 如果在游戏场景中…
		if( GameStatus.currentSceneState == GameStatus.sceneState.fight ||
			GameStatus.currentSceneState == GameStatus.sceneState.fightround ||
			GameStatus.currentSceneState == GameStatus.sceneState.showstory ||
			GameStatus.currentSceneState == GameStatus.sceneState.walk )
		{
			// 若声音正常
			if( GameStatus.globalVolume > 0 )
			{
				// 显示正常状态
				this.soundBtnList[0].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				this.soundBtnList[1].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
				this.soundBtnList[2].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				this.soundBtnList[3].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
			}
			// 若声音关闭
			else
			{
				// 显示关闭状态
				this.soundBtnList[0].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
				// A volume of zero or below counts as muted, so element 1 replaces element 0.
				this.soundBtnList[1].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				this.soundBtnList[2].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				this.soundBtnList[3].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
			}
		}else
		{
			// 不是游戏场景，统统隐藏	
			this.soundBtnList[0].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
			// Because this runs every frame, leaving a play state hides the buttons on the very
			// next Update.
			this.soundBtnList[1].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
			this.soundBtnList[2].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
			this.soundBtnList[3].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		}
	}
}
