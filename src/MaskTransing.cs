/*
 * Drives a full-screen transition sprite as a small state machine. While idle, it starts a timed
 * sequence each time GameStatus.blackInLocked is set. The sequence type depends on the scene
 * state. Read-mind sequences last the current stage's waitSeconds plus 3 seconds; other sequences
 * last 2 seconds. When CD falls below zero the state returns to idle, and the next request can
 * start.
 */
using UnityEngine;

public class MaskTransing : MonoBehaviour
{
    enum transingStatus
    {
        notTransing,
        blackingIn,
        blackingOut
    }

    enum transingType
    {
        scenejump,
        readmind
    }

    /// <summary>
    /// Defaults to notTransing, the first enum value, so the component starts idle.
    /// </summary>
    transingStatus ts1;
    transingType tt1;
    float CD;
    /// <summary>
    /// Stage wait time captured at the start of a read-mind sequence; the thresholds below are
    /// measured from it.
    /// </summary>
    float t;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (ts1 == transingStatus.notTransing)
        {
            if (GameStatus.blackInLocked)
            {
                switch (GameStatus.currentSceneState)
                {
                    case GameStatus.sceneState.scenejump: { CD = 2F; tt1 = transingType.scenejump; break; }
                    case GameStatus.sceneState.showstory: { CD = 2F; tt1 = transingType.scenejump; break; }
                    // Needs stageList assigned, and currentFightStageId at 1 or more, to index the
                    // current stage.
                    case GameStatus.sceneState.readmind: { t = MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].waitSeconds; CD = t + 3F; tt1 = transingType.readmind; break; }
                    default: { CD = 2F; tt1 = transingType.scenejump; break; }
                }
                ts1 = transingStatus.blackingIn;
            }
        }
        else if (ts1 == transingStatus.blackingIn)
        {
            CD -= Time.deltaTime;
            switch (tt1)
            {
                case transingType.scenejump:
                    {
                        if (CD >= 1F)
                        {
                            // The tint goes from white to black as CD falls from 2 to 1; at CD 1.5
                            // the colour is mid-grey 0.5. Alpha stays 1.
                            this.gameObject.GetComponent<SpriteRenderer>().color = new Color(CD - 1F, CD - 1F, CD - 1F);
                        }
                        else if (CD >= 0F)
                        {
                            // Then the tint goes from black back to white as CD falls from 1 to 0.
                            this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1 - CD, 1 - CD, 1 - CD);
                        }
                        else
                        {
                            ts1 = transingStatus.notTransing;
                        }
                        break;
                    }
                case transingType.readmind:
                    {
                        // Stages other than 15 hide the sprite during the first half second and
                        // leave it unchanged until CD drops below 0.5, then show it fully.
                        if (GameStatus.currentFightStageId != 15)
                        {
                            if (CD >= t + 2.5F)
                            {
                                this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                            }
                            else if (CD >= t + 2F || CD >= 1F || CD >= 0.5F)
                            {
                            }
                            else if (CD >= 0F)
                            {
                                this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                            }
                            else
                            {
                                ts1 = transingStatus.notTransing;
                            }
                        }
                        else
                        {
                            // Stage 15 waits 1 s, then fades out over 0.5 s. It stays hidden until
                            // CD 1.5, fades in over 0.5 s, and holds until the end. With t = 3,
                            // the fade-out runs from CD 5 to 4.5 and the fade-in from 1.5 to 1.
                            if (CD >= t + 2F)
                            {
                            }
                            else if (CD >= t + 1.5F)
                            {
                                // At CD = t + 2 the alpha is 1, and at t + 1.5 it is 0.
                                this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1 - (t + 2F - CD) * 2F);
                            }
                            else if (CD >= 1.5F)
                            {
                                this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                            }
                            else if (CD >= 1F)
                            {
                                this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, (1.5F - CD) * 2F);
                            }
                            else if (CD >= 0F)
                            {
                            }
                            else
                            {
                                ts1 = transingStatus.notTransing;
                            }
                        }
                        break;
                    }
            }
        }
	}
}
