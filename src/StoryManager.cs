/*
 * Fades story pictures with a timed state machine driven by GameStatus flags: storyStart plays the
 * opening fade, storyPageChanged cross-fades to the current page, and storyEnd fades out or quits.
 * Each phase counts CD down by frame time and maps the remaining time to sprite colour; when it
 * ends, it clears its own start flag and returns to nostory. Picture ids are 1-based indexes into
 * storyPicList; a back id of 0 means no background, while front ids are always used.
 */
using UnityEngine;

public class StoryManager : MonoBehaviour {
	public const int totalGO = 70;
	public GameObject[] storyPicList = new GameObject[totalGO];
	private storyStatus ss1;
	/// <summary>
	/// Seconds left in the current phase.
	/// </summary>
	float CD;
	/// <summary>
	/// The current ids are the pictures shown before a transition, and the next ids are the
	/// pictures shown after it.
	/// </summary>
	int currentBackId,currentFrontId, nextBackId, nextFrontId;
	// Use this for initialization
	void Start () {
		for(int i = 1; i <= totalGO; i ++){
			storyPicList[i-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		// The reset is handled before the state machine each frame, whatever the state.
		checkResetGame ();
		switch(ss1){
		case storyStatus.nostory:
			// Only one flag is handled per idle frame, in this order: start, then page change,
			// then end.
			if(GameStatus.storyStart){
				ss1 = storyStatus.storyin;
				// The opening lasts 3 s with a black transition, 1 s for a wall story and 2 s
				// otherwise. With 3 s, the first second changes nothing, and a 1 s opening goes
				// straight to the front fade.
				if(MapBank.myMap.storyList[GameStatus.currentStoryId-1].isBlackTransing[0]){
					CD = 3f;
				}else if(MapBank.myMap.storyList[GameStatus.currentStoryId-1].isWallStory){
					CD = 1f;
				}else{
					CD = 2f;
				}
				currentBackId = MapBank.myMap.storyList[GameStatus.currentStoryId-1].storyPageList[0].picBackId;
				currentFrontId = MapBank.myMap.storyList[GameStatus.currentStoryId-1].storyPageList[0].picFrontId;
				nextBackId = currentBackId;
				nextFrontId = currentFrontId;
			}
			else if(GameStatus.storyPageChanged){
				// The previous page's pictures become current, the new page's pictures become
				// next, and the new page's music and sound are triggered.
				ss1 = storyStatus.nextpage;
				CD = 2f;
				currentBackId = nextBackId;
				currentFrontId = nextFrontId;
				nextBackId = MapBank.myMap.storyList[GameStatus.currentStoryId-1].storyPageList[GameStatus.currentStoryPage-1].picBackId;
				nextFrontId = MapBank.myMap.storyList[GameStatus.currentStoryId-1].storyPageList[GameStatus.currentStoryPage-1].picFrontId;
				if(MapBank.myMap.storyList[GameStatus.currentStoryId-1].isBlackTransing[GameStatus.currentStoryPage-1]){
					GameStatus.blackInLocked = true;
					GameStatus.superBlackInLocked = true;
				}
				if(MapBank.myMap.storyList[GameStatus.currentStoryId-1].playMusicId[GameStatus.currentStoryPage-1]>0){
					ScriptAction.changeBGM(MapBank.myMap.storyList[GameStatus.currentStoryId-1].playMusicId[GameStatus.currentStoryPage-1]);
				}
				if(MapBank.myMap.storyList[GameStatus.currentStoryId-1].playSoundId[GameStatus.currentStoryPage-1]>0){
					ScriptAction.playSound(MapBank.myMap.storyList[GameStatus.currentStoryId-1].playSoundId[GameStatus.currentStoryPage-1]);
				}
			}
			else if(GameStatus.storyEnd){
				// willQuitAfterStory ends the application instead of fading out.
				if(MapBank.myMap.storyList[GameStatus.currentStoryId-1].willQuitAfterStory){
					Application.Quit();
				}else{
					ss1 = storyStatus.storyout;
					CD = 1f;
					currentBackId = nextBackId;
					currentFrontId = nextFrontId;
				}
			}
			break;
		case storyStatus.storyin:
			CD -= Time.deltaTime;
			if(CD>2){

			}
			else if(CD>1){
				//1~1.5 黑~淡
				if(nextBackId>0){
					if(MapBank.myMap.storyList[GameStatus.currentStoryId-1].isBlackTransing[0]){
						// A black transition raises the brightness with alpha held at 1; otherwise
						// alpha rises. For example, at CD 1.5 either value is 0.5.
						storyPicList[nextBackId-1].GetComponent<SpriteRenderer>().color = new Color(2-CD,2-CD,2-CD,1);
					}else{
						storyPicList[nextBackId-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,2-CD);
					}
				}
			}
			else if(CD>0){//0.5~0	淡~正常
				if(nextBackId>0){
					storyPicList[nextBackId-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
				}
				// The front picture fades in during the last second; at CD 0.25 its alpha is 0.75.
				storyPicList[nextFrontId-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1-CD);
			}
			else{
				if(nextBackId > 0){
					storyPicList[nextBackId-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
				}
				storyPicList[nextFrontId-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
				// Clearing storyStart stops the idle branch from starting the opening again.
				GameStatus.storyStart = false;
				ss1 = storyStatus.nostory;
			}
			break;
		case storyStatus.nextpage:
			CD -= Time.deltaTime;
			if(CD>1){
				//1~1.5 	黑~淡
				if(nextBackId != currentBackId && currentBackId>0){
					// The page counter has already moved on, so currentStoryPage-2 is the previous
					// page's black-transition flag.
					if(MapBank.myMap.storyList[GameStatus.currentStoryId-1].isBlackTransing[GameStatus.currentStoryPage-2]){
						storyPicList[currentBackId-1].GetComponent<SpriteRenderer>().color = new Color(CD-1,CD-1,CD-1,1);
					}else{
						storyPicList[currentBackId-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,CD-1);
					}
				}
				// The old front picture fades out during the first second; at CD 1.6 its alpha is
				// 0.6.
				storyPicList[currentFrontId-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,CD-1);
			}
			else if(CD>0){//0.5~0	淡~正常
				// The backgrounds swap only when the ids differ, so a background shared by both
				// pages stays opaque.
				if(nextBackId != currentBackId){
					if(currentBackId>0){
						storyPicList[currentBackId-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
					}
					if(nextBackId>0){
						//black transing story follow another way
						if(MapBank.myMap.storyList[GameStatus.currentStoryId-1].isBlackTransing[GameStatus.currentStoryPage-1]){
							storyPicList[nextBackId-1].GetComponent<SpriteRenderer>().color = new Color(1-CD,1-CD,1-CD,1);
						}else{
							storyPicList[nextBackId-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1-CD);
						}
					}
				}
				storyPicList[currentFrontId-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
				storyPicList[nextFrontId-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1-CD);
			}
			else{
				if(nextBackId != currentBackId && nextBackId>0){
					storyPicList[nextBackId-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
				}
				storyPicList[nextFrontId-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
				GameStatus.storyPageChanged = false;
				ss1 = storyStatus.nostory;
			}
			break;
		case storyStatus.storyout:
			CD -= Time.deltaTime;
			// The fade-out lasts 1 s and uses the last shown page's transition style, either
			// brightness or alpha.
			if(CD>0){
				//0.5~0	正常~淡
				if(currentBackId>0){
					if(MapBank.myMap.storyList[GameStatus.currentStoryId-1].isBlackTransing[GameStatus.currentStoryPage-1]){
						storyPicList[currentBackId-1].GetComponent<SpriteRenderer>().color = new Color(CD,CD,CD,1);
					}else{
						storyPicList[currentBackId-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,CD);
					}
				}
				storyPicList[currentFrontId-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,CD);
			}
			else{
				if(currentBackId>0){
					storyPicList[currentBackId-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
				}
				storyPicList[currentFrontId-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
				GameStatus.storyEnd = false;
				ss1 = storyStatus.nostory;
			}
			break;
		}
	}
	enum storyStatus{
		nostory,storyin,storyout,nextpage
	}

	public void checkResetGame(){
		// All pictures are hidden without changing ss1, so a running transition carries on.
		if(GameStatus.storyPicResetStart){
			for(int i = 1; i <= totalGO; i ++){
				storyPicList[i-1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
			}
			GameStatus.storyPicResetStart = false;
		}

	}
}
