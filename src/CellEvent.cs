/*
 * Groups four CellDirectionEvent sets, one per facing direction. It forwards a click to the set
 * matching GameStatus.currentFaceDirection.
 */
using UnityEngine;

public class CellEvent {

	public CellDirectionEvent[] cellEventList = new CellDirectionEvent[4];
	
	public CellEvent(){
	
		for(int i=1;i<=4;i++){
			cellEventList[i-1] = new CellDirectionEvent();
		}
		
	}
		public int checkClick(Vector2 clickPosition){
			
			// Slots are ordered east, south, west, north. Any other direction returns 0, meaning
			// no region was hit.
			switch(GameStatus.currentFaceDirection){
				case GameStatus.faceDirection.east:
					return cellEventList[0].checkClick(clickPosition);
				case GameStatus.faceDirection.south:
					return cellEventList[1].checkClick(clickPosition);
				case GameStatus.faceDirection.west:
					return cellEventList[2].checkClick(clickPosition);
				case GameStatus.faceDirection.north:
					return cellEventList[3].checkClick(clickPosition);
				default:
					return 0;
			}
		} 		

	void Start () {
		
	}
	
	void Update () {
	}
}
