/*
 * Draws a damage overlay whose alpha is the fraction of HP missing. When playerGetDamageFlag is
 * set, it flashes up to full and settles at the new level over one second. In readmind, it fades
 * out, stays hidden for the stage's waitSeconds plus two, then fades back. A black-transition
 * story hides it, and game over makes it fully opaque.
 */
using UnityEngine;

public class DamageUI : MonoBehaviour {

	private float CD = 1f;
	private float CD2;
	private float upperAlpha;
	private bool inReadMindTransing;
	private float t;

	// Use this for initialization
	void Start () {
		this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStatus.currentSceneState != GameStatus.sceneState.gameover){
			if(GameStatus.playerGetDamageFlag){
			CD -= Time.deltaTime;
				if(CD > 0.5f){
					// playerHP has already dropped, so adding one stands in for the earlier level.
					// For example, max 10 and HP 7 give 0.2, and alpha climbs from 0.2 at CD 1 to
					// 1 at CD 0.5.
					upperAlpha = (GameStatus.playerHPMAX-GameStatus.playerHP-1)*1f/GameStatus.playerHPMAX;
					this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,upperAlpha + (1f-CD)*2*(1-upperAlpha));
				}else if(CD > 0){
					// Falls from 1 back to the current missing-HP level, which is 0.3 in the same
					// example, by CD 0.
					upperAlpha = (GameStatus.playerHPMAX-GameStatus.playerHP)*1f/GameStatus.playerHPMAX;
					this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,upperAlpha + CD*2*(1-upperAlpha));
				}else{
					GameStatus.playerGetDamageFlag = false;
					CD = 1f;
				}
				inReadMindTransing = false;
			}else if(GameStatus.currentSceneState == GameStatus.sceneState.showstory && MapBank.myMap.storyList[GameStatus.currentStoryId-1].isBlackTransing[0]){
				this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
				inReadMindTransing = false;
			}else if(GameStatus.currentSceneState == GameStatus.sceneState.readmind){
				if(GameStatus.hideDamageStart){
					GameStatus.hideDamageStart = false;
					inReadMindTransing = true;
					// CD2 covers half a second of fade-out, a hold of waitSeconds plus two, then
					// half a second of fade-in.
					t = MapBank.myMap.stageList[GameStatus.currentFightStageId-1].waitSeconds;
					CD2 = t+3;
				}
			if(inReadMindTransing){
			CD2 -= Time.deltaTime;
				if(CD2 > t+2.5f){
					// Falls from the missing-health level to transparent over the first half
					// second.
					this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,(GameStatus.playerHPMAX-GameStatus.playerHP)*1f/GameStatus.playerHPMAX * (CD2-t-2.5f)*2f);
				}else if(CD2 > 0.5f){
				}else if(CD2>0){
					// Rises from 0 back to the missing-HP level over the final half second. During
					// the hold above, the color is left as the fade-out set it.
					this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,(GameStatus.playerHPMAX-GameStatus.playerHP)*1f/GameStatus.playerHPMAX * (0.5f-CD2)*2f);

				}else{
					inReadMindTransing = false;
				}
			}
			}else{
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,(GameStatus.playerHPMAX-GameStatus.playerHP)*1f/GameStatus.playerHPMAX);
			inReadMindTransing = false;
			}
		}else{
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
		}

	}
}
