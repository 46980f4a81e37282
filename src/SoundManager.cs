/*
 * Applies the music and sound requests that ScriptAction posts in GameStatus to seven music
 * sources and five sound sources. Start silences everything and clears all request flags. Update
 * fades out stopped tracks over one second, handles play, stop, pause and unpause requests when
 * musicStatusChanged is set, and plays pending sounds. Every frame it then sets each music volume
 * to its track volume times globalVolume.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public GameObject[] musicList = new GameObject[7];
	public GameObject[] soundList = new GameObject[5];
	bool[] musicFadeOut = new bool[7];
	/// <summary>
	/// Per-track fade timer; it counts down from 1 second and also serves as the track volume.
	/// </summary>
	float[] CD = new float[7];
	// Use this for initialization
	void Start () {
		for(int i = 1; i <= 7; i ++){
			musicList[i-1].GetComponent<AudioSource>().Stop();
		}
		for(int i = 1; i <= 5; i ++){
			soundList[i-1].GetComponent<AudioSource>().Stop();
		}
		for(int i = 1; i <= 7; i++){
			GameStatus.musicPlay[i-1] = false;
			GameStatus.musicStop[i-1] = false;
			GameStatus.musicPause[i-1] = false;
			GameStatus.musicUnPause[i-1] = false;
			GameStatus.musicVolume[i-1] = 0;
			musicFadeOut[i-1] = false;
			CD[i-1] = 0;
		}
		for(int i=1; i<=5;i++){
			GameStatus.soundPlayStart[i-1] = false;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		int i = 0;
		for(i = 1; i <= 7; i ++){
			if(musicFadeOut[i-1]){
				CD[i-1] -= Time.deltaTime;
				if(CD[i-1] > 0){
					// For example, 0.3 s after a stop, CD is 0.7, so the source plays at 0.7 times
					// globalVolume.
					GameStatus.musicVolume[i-1] = CD[i-1];
				}else{
					CD[i-1] = 0;
					GameStatus.musicVolume[i-1] = 0;
					musicList[i-1].GetComponent<AudioSource>().Stop();
					musicFadeOut[i-1] = false;
				}
				GameStatus.temp1 = musicList[0].GetComponent<AudioSource>().volume;
			}
		}
		//检查music是否有修改
		if(GameStatus.musicStatusChanged){
			for(i = 1; i <=7; i ++){
				if(GameStatus.musicPlay[i-1]){
					GameStatus.musicVolume[i-1] = 1;
					musicList[i-1].GetComponent<AudioSource>().Play();
					GameStatus.musicPlay[i-1] = false;
					musicFadeOut[i-1] = false;
				}
				if(GameStatus.musicStop[i-1]){
					// A stop request never fades the track that is the current BGM, so a track
					// selected again keeps playing.
					musicFadeOut[i-1] = i != GameStatus.currentBGMId;
					CD[i-1] = 1f;
					GameStatus.musicStop[i-1] = false;
				}
				if(GameStatus.musicPause[i-1]){
					musicList[i-1].GetComponent<AudioSource>().Pause();
					GameStatus.musicPause[i-1] = false;
				}
				if(GameStatus.musicUnPause[i-1]){
					musicList[i-1].GetComponent<AudioSource>().UnPause();
					GameStatus.musicUnPause[i-1]= false;
				}

			}
			GameStatus.musicStatusChanged = false;
		}
		for(i = 1; i <=5; i ++){
			if(GameStatus.soundPlayStart[i-1]){
				soundList[i-1].GetComponent<AudioSource>().Play();
				GameStatus.soundPlayStart[i-1] = false;
			}
		}
		for(i = 1; i <=7; i ++){
			//同时调节volume和globalVolume
			musicList[i-1].GetComponent<AudioSource>().volume = GameStatus.musicVolume[i-1] * GameStatus.globalVolume;
		}
	}
}
