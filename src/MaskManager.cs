/*
 * Drops the two final-boss mask halves when GameStatus.finalBossMaskFallStart is set, and puts
 * them back when finalBossMaskResetStart is set. It clears each flag after reading it. The drop
 * lasts 2 seconds, and the two halves mirror each other on x.
 */
using UnityEngine;

public class MaskManager : MonoBehaviour {
    public GameObject[] maskList = new GameObject[2];
    private bool isDropping;//用于控制单次降落动画
    private float CD;
    /// <summary>
    /// Scales the downward term 0.5 × a × t², so with 1 the drop after t seconds is 0.5t².
    /// </summary>
    private float fallAcceleration = 1;
	// Use this for initialization
	void Start () {
        // Rest positions; the reset below must use the same values.
        maskList[0].transform.localPosition = new Vector3(-0.23F, 0.7F, -0.5F);
        maskList[1].transform.localPosition = new Vector3(0.23F, 0.7F, -0.5F);
	}
	
	// Update is called once per frame
	void Update () {
        if (GameStatus.finalBossMaskFallStart)
        {
            CD = 2F;
            isDropping = true;
            GameStatus.finalBossMaskFallStart = false;
        }
        if (isDropping)
        {
            CD -= Time.deltaTime;
            if (CD > 0F)
            {
                // With elapsed e = 2 - CD, x spreads outward by 0.25e, y falls by 0.5e², and z
                // moves by -0.5e. Near the end, at e = 2, the halves reach x ±0.73, y -1.3 and z
                // -1.5.
                maskList[0].transform.localPosition = new Vector3(-0.23F - (2F - CD) * 0.25F, 0.7F - 0.5F * fallAcceleration * (2F - CD) * (2F - CD), -0.5F - (2F - CD) * 0.5F);
                maskList[1].transform.localPosition = new Vector3(0.23F + (2F - CD) * 0.25F, 0.7F - 0.5F * fallAcceleration * (2F - CD) * (2F - CD), -0.5F - (2F - CD) * 0.5F);
            }
            else
            {
                // The last position is the one from the frame before CD reached 0, so the halves
                // stop just short of the e = 2 position.
                isDropping = false;
            }
        }
        // The reset runs after the drop step in the same frame and ends a drop still running.
        if (GameStatus.finalBossMaskResetStart)
        {
            isDropping = false;
            maskList[0].transform.localPosition = new Vector3(-0.23F, 0.7F, -0.5F);
            maskList[1].transform.localPosition = new Vector3(0.23F, 0.7F, -0.5F);
            GameStatus.finalBossMaskResetStart = false;
        }
	}
}
