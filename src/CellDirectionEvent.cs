/*
 * Holds up to five clickable screen regions for one facing direction, each tied to a script action
 * id and coefficient. checkClick returns the 1-based index of the first region containing a click,
 * or 0. doEvent runs that index's action through ScriptAction.
 */
using UnityEngine;

public class CellDirectionEvent {

	public int eventNum;
	public Rect[] clickRange = new Rect[5];
	public int[] eventFunctionId = new int[5];
	public int[] eventCoef = new int[5];
	
	public CellDirectionEvent(){
		for(int i=1;i<=eventNum;i++){
			eventFunctionId[i-1] = 0;
			eventCoef[i-1] = 0;
		}
		
	}
	
	void Start () {
	}
	
	void Update () {
	
	}
	
	public int checkClick(Vector2 clickPosition){
		if(eventNum == 0){
			return 0;
		}
		for(int i=1;i<=eventNum;i++){
			// Click positions are divided by screen size, so ranges are screen fractions from 0 to
			// 1, and points exactly on an edge do not count.
			if(clickPosition.x/Screen.width > clickRange[i-1].x &&
			clickPosition.x/Screen.width < clickRange[i-1].x+clickRange[i-1].width &&
			clickPosition.y/Screen.height > clickRange[i-1].y && 
			clickPosition.y/Screen.height < clickRange[i-1].y+clickRange[i-1].height )
				return i;
		}
		return 0;
	}
	
	public void doEvent(int id){
		ScriptAction.doScriptAction(eventFunctionId[id-1], eventCoef[id-1]);
	}
}
