/*
 * Shows a sprite briefly whenever GameStatus.isLackingAdvertisement is raised. Update consumes the
 * flag and starts a two-second timer. The sprite fades in while sliding up, holds, then fades out
 * while sliding further up.
 */
using UnityEngine;

public class AdvertisementLack : MonoBehaviour {

	private float CD;
	private bool	isTransing;

	// Use this for initialization
	void Start () {
		this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		this.gameObject.transform.localPosition = new Vector3(0, -0.2f, 2f);
		
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStatus.isLackingAdvertisement){
			isTransing = true;
			CD = 2f;
			GameStatus.isLackingAdvertisement = false;
			this.gameObject.transform.localPosition = new Vector3(0, -0.2f, 2f);
		}
		if(isTransing){
			CD -= Time.deltaTime;
			// From CD 2 to 1.5, alpha runs 0 to 1 and y rises from -0.2 to -0.1. For example, CD
			// 1.75 gives alpha 0.5 and y -0.15.
			if(CD > 1.5f){
				this.gameObject.transform.localPosition = new Vector3(0, -0.2f + 0.2f*(2f-CD), 2f);
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,(2f-CD)*2f);
			}else if(CD > 1f){
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
			}else if(CD > 0f){
				this.gameObject.transform.localPosition = new Vector3(0, -0.1f + 0.1f*(1f-CD), 2f);
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,CD);
			}else{
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
			CD = 0;
			isTransing = false;
			}
		}
	}
}
