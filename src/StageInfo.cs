/*
 * Holds one fight stage's data with defaults: enemy HP 1, one of each choice per phase, ten mind
 * scenes per choice tagged 1, 2 and 3, a single phase HP line of 10, a wait of 2 seconds, and an
 * after-battle event id of 0.
 */
using UnityEngine;

public class StageInfo{
	public int enemyHP;
	public int[] rockNum = new int[3];
	public int[] paperNum = new int[3];
	public int[] scissorNum = new int[3];
	public MindScene[] mindRock = new MindScene[10];
	public MindScene[] mindPaper = new MindScene[10];
	public MindScene[] mindScissor = new MindScene[10];
	public int[] phaseHPLine = new int[3];
	public int[] trickMode = new int[3];//null,seq
	public int waitSeconds;
	public bool deleteAndSaveAfterBattle;
	public int afterEventFunctionId;
	public int afterEventCoef;

	public StageInfo () {
		enemyHP = 1;
		for(int i=1;i<=10;i++){
			mindRock[i-1] = new MindScene(1);
			mindPaper[i-1] = new MindScene(2);
			mindScissor[i-1] = new MindScene(3);
		}
		for(int i=1;i<=3;i++){
			rockNum[i-1] = 1;
			paperNum[i-1] = 1;
			scissorNum[i-1] = 1;
			trickMode[i-1] = 0;
		}
		phaseHPLine[0] = 10;
		phaseHPLine[1] = 0;
		phaseHPLine[2] = 0;
		waitSeconds = 2;
		deleteAndSaveAfterBattle = true;

		afterEventFunctionId = 0;
		afterEventCoef = 0;
	
	}
	
	void Start () {
	
	}
	
	void Update () {
		
	}
}
