/*
 * Runs the game-over panel from the shared GameStatus flags, using one 1-second fade-in and
 * several show and hide rules that depend on the scene state. The fade starts when the scene state
 * is gameover and GameStatus.gameOverStart is set. It then fades this object and buttons 0 to 2
 * from transparent to opaque. During and after an advertisement it changes which buttons are
 * visible. Every other scene state hides the panel and all four buttons each frame.
 */
using UnityEngine;

public class GameOverUI : MonoBehaviour
{
    /// <summary>
    /// True only while the fade-in is running; it is set back to false once the fade finishes.
    /// </summary>
    private bool isShowingGameOver = false;
    /// <summary>
    /// Seconds left in the fade, starting at 1 and counting down by the frame time.
    /// </summary>
    private float CD;
    public int btnNum = 4;
    /// <summary>
    /// Start and Update read indices 0 to 3, so all four slots must be assigned in the scene.
    /// </summary>
    public GameObject[] btnList = new GameObject[4];

    // Use this for initialization
    void Start()
    {
        // Everything starts fully transparent, so nothing shows until a gameover state fades it
        // in.
        this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        btnList[0].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        btnList[1].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        btnList[2].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        btnList[3].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
    }
    
    // Update is called once per frame
    void Update()
    {
        if (GameStatus.currentSceneState == GameStatus.sceneState.gameover)
        {
            if (!isShowingGameOver)
            {
                if (GameStatus.gameOverStart)
                {
                    CD = 1.0F;
                    isShowingGameOver = true;
                    // After an ad has been watched, button 0 is centred at x 0 and button 1 is
                    // moved out to x 15. Without an ad, the two sit side by side at x -2.1 and
                    // 1.5.
                    if(GameStatus.haveWatchedAD)
                    {
                        btnList[0].transform.localPosition = new Vector3(0F, -1.25F, 0F);
                        btnList[1].transform.localPosition = new Vector3(15F, -1.25F, 0F);
                    }
                    else
                    {
                        btnList[0].transform.localPosition = new Vector3(-2.1F, -1.25F, 0F);
                        btnList[1].transform.localPosition = new Vector3(1.5F, -1.25F, 0F);
                    }
                }
            }
            else
            {
                CD -= Time.deltaTime;
                if (CD >= 0F)
                {
                    // Alpha is the elapsed fraction: with CD at 0.25, the panel and buttons 0 to 2
                    // are at alpha 0.75. Button 3 is not faded here.
                    this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1 - CD);
                    btnList[0].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1 - CD);
                    btnList[1].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1 - CD);
                    btnList[2].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1 - CD);
                }
                else
                {
                    // Once CD drops below zero the alpha is pinned at exactly 1, because the last
                    // step may have stopped short of it.
                    this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    btnList[0].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    btnList[1].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    btnList[2].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    isShowingGameOver = false;
                }
            }
        }
        else if(GameStatus.currentSceneState == GameStatus.sceneState.inadvertisement)
        {
            // Only buttons 0 and 1 are hidden, so the panel and button 2 keep whatever alpha they
            // had.
            btnList[0].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            btnList[1].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
        else if(GameStatus.currentSceneState == GameStatus.sceneState.afteradvertisement)
        {
            btnList[0].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            btnList[1].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            // Button 3 is shown only in this state, and buttons 0 and 1 are hidden.
            btnList[3].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            btnList[0].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            btnList[1].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            btnList[2].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            btnList[3].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
    }
}
