/*
 * Describes one story of up to ten pages, each with its own picture, transition, sound and music.
 * The default is one page, with sound and music ids of 0, which StoryManager and playStory treat
 * as none.
 */
using UnityEngine;

public class StoryInfo{
	public int pages;
	public StoryPage[] storyPageList = new StoryPage[10];
	public bool[] isBlackTransing = new bool[11];
	public int[] playSoundId = new int[10];
	public int[] playMusicId = new int[10];
	public bool willJumpAfterStory;
	public int jumpSceneId;
	public bool isCellStory;
	public bool isWallStory;
	public bool isFightStory;
	public bool willQuitAfterStory;

	public int fightIdAfterStory;

	public StoryInfo () {
		pages = 1;
		for(int i=0;i<10;i++){
			storyPageList[i] = new StoryPage(1,1);
			isBlackTransing[i] = false;
			playSoundId[i] = 0;
			playMusicId[i] = 0;
		}
		isBlackTransing [10] = false;
	}
	
	void Start () {
	
	}
	
	void Update () {
		
	}
}
