/*
 * Plays a timed "read mind" display. When GameStatus.readMindStart is raised, Update picks a group
 * of hint sprites for the enemy's current choice from the stage data in MapBank, places and scales
 * them, animates them on a countdown, and then hands the scene back to the fight state. Start
 * first hides every element and the mask, so nothing shows until a reading begins. rms1 holds the
 * state: the trigger flag is consumed once, the reading branch runs each frame off CD, and
 * finishing sets rms1 back to notreading. Phase and group are rolled once per round through
 * GameStatus.hasReadMindInThisRound, so later readings in that round reuse them.
 */
using UnityEngine;

public class ReadMindManager : MonoBehaviour {
    /// <summary>
    /// Number of mind element objects; the slot arrays are sized by it and Start walks all of them.
    /// </summary>
    public const int totalGO = 124;
    /// <summary>
    /// Indexed by a 1-based sprite id from the stage data, so id n maps to slot n-1. Start touches
    /// every slot, so each one must hold an object with a SpriteRenderer.
    /// </summary>
    public GameObject[] mindElementList=new GameObject[totalGO];
    /// <summary>
    /// 1-based sprite ids of the elements shown in the current reading. With 10 entries, a reading
    /// can show at most 10 elements.
    /// </summary>
    int [] currentObjectId=new int[10];

    /// <summary>
    /// Index into the stage's mindRock, mindPaper or mindScissor list. It is kept between readings
    /// and only re-rolled on the first reading of a round.
    /// </summary>
    int bigGroupId = 1;

    /// <summary>
    /// Per-reading slot data, filled in order for the first spriteShowNum entries and read back by
    /// the animation; slot k pairs with currentObjectId[k].
    /// </summary>
    float[] spritePositionXList=new float[totalGO];
    float[] spritePositionYList=new float[totalGO];
    float[] spritePositionZList=new float[totalGO];
    /// <summary>
    /// Must stay as long as totalGO, because Start fills it by that count.
    /// </summary>
    Vector3[] spriteScaleList = new Vector3[124];

    readMindStatus rms1;
    /// <summary>
    /// Countdown in seconds. It is set to t + 3 when a reading starts and reduced by Time.deltaTime
    /// each frame, and every animation step is chosen by its value.
    /// </summary>
    float CD;
    /// <summary>
    /// Stage wait time; it sets how long the hold step of the countdown lasts.
    /// </summary>
    float t;
    /// <summary>
    /// 1-based phase taken from the enemy HP thresholds; it selects trickMode[currentPhase - 1].
    /// </summary>
    int currentPhase = 1;

    /// <summary>
    /// Mask sprite; only trickMode 1 shows and moves it.
    /// </summary>
    public GameObject rmmask;

    int spriteShowNum1 = 0;
    int spriteShowNum2 = 0;
    /// <summary>
    /// Number of elements in this reading: elementBasicNum plus a random extra from 0 to
    /// elementRandomNum inclusive.
    /// </summary>
    int spriteShowNum = 0;

    void Start () {
        // Hides this object's own sprite by zeroing its alpha.
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);

        for (int i = 1; i <= ReadMindManager.totalGO; i++)
        {
            mindElementList[i-1].GetComponent<SpriteRenderer>().color=new Color(1f,1f,1f,0f);
            // Default scale; finishing a reading restores this same value after the per-reading
            // scales.
            mindElementList[i-1].transform.localScale = new Vector3(1.6f,1.6f);

            spritePositionXList[i - 1] = 0f;
            spritePositionYList[i - 1] = 0f;
            spritePositionZList[i - 1] = 0f;
            spriteScaleList[i - 1] = new Vector3(1.6f, 1.6f);

        }

        rmmask.transform.localScale = new Vector3(1.6f, 1.6f);
        rmmask.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
    }

    void Update () {
        // Starts a reading only when idle, so a flag raised mid-reading waits until rms1 returns
        // to notreading.
        if (rms1 == readMindStatus.notreading && GameStatus.readMindStart == true)
        {
            // Clearing the flag here makes one trigger start exactly one reading.
            GameStatus.readMindStart = false;
            rms1 = readMindStatus.reading;
            t = MapBank.myMap.stageList[GameStatus.currentFightStageId-1].waitSeconds;
            // Timeline example with t = 4: CD starts at 7, waits one second to 6, fades in until
            // 5.5, holds to 1.5, fades out to 1, stays hidden to 0, then finishes.
            CD = t + 3;
            // Only choices 1, 2 and 3 fill the slots; any other value leaves spriteShowNum and the
            // slot arrays as the previous reading left them.
            switch (GameStatus.enemyChoice)
            {
                case 1:
                    // Later readings in the same round skip this block and keep the stored
                    // bigGroupId and currentPhase.
                    if (GameStatus.hasReadMindInThisRound == false)
                    {
                        // The phaseHPLine[2] test runs first, so an HP that passes it picks phase
                        // 3 even when it is also at or below phaseHPLine[1].
                        if (GameStatus.enemyHP <= MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].phaseHPLine[2])
                        {
                            currentPhase = 3;

                            // Groups are laid out by phase. With rockNum = {2, 3, 4}, phase 1 uses
                            // indices 0-1, phase 2 uses 2-4 and phase 3 uses 5-8, because the
                            // integer Random.Range excludes its upper bound.
                            bigGroupId = Random.Range(MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].rockNum[0] + MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].rockNum[1], MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].rockNum[0] + MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].rockNum[1] + MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].rockNum[2]);

                        }
                        else if (GameStatus.enemyHP <= MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].phaseHPLine[1])
                        {
                            currentPhase = 2;

                            bigGroupId = Random.Range(MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].rockNum[0], MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].rockNum[0] + MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].rockNum[1]);
                        }
                        else
                        {
                            currentPhase = 1;

                            bigGroupId = Random.Range(0, MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].rockNum[0]);

                        }

                        // Marks the round so that the next reading skips the re-roll above.
                        GameStatus.hasReadMindInThisRound = true;



                    }

                    spriteShowNum1 = MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindRock[bigGroupId].elementBasicNum;
                    // The integer Random.Range excludes its max, so the + 1 lets the extra count
                    // reach elementRandomNum.
                    spriteShowNum2 = Random.Range(0, MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindRock[bigGroupId].elementRandomNum + 1);

                    spriteShowNum = spriteShowNum1 + spriteShowNum2;


                    // Slot k takes the group's k-th sprite id, a random X and Y inside
                    // positionXRange and positionYRange (x as min, y as max), a fixed Z offset and
                    // a scale.
                    for (int i = 1; i <= spriteShowNum; i++)
                    {
                        currentObjectId[i-1] = MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindRock[bigGroupId].elementSpriteId[i-1];

                        spritePositionXList[i - 1] = Random.Range(MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindRock[bigGroupId].positionXRange[i - 1].x, MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindRock[bigGroupId].positionXRange[i - 1].y);
                        spritePositionYList[i - 1] = Random.Range(MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindRock[bigGroupId].positionYRange[i - 1].x, MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindRock[bigGroupId].positionYRange[i - 1].y);
                        spritePositionZList[i - 1] = MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindRock[bigGroupId].positionZ[i - 1];

                        spriteScaleList[i - 1] = MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindRock[bigGroupId].scale[i - 1];

                    }

                    break;
                // Same selection as case 1, using paperNum and mindPaper.
                case 2:
                    if (GameStatus.hasReadMindInThisRound == false)
                    {
                        if (GameStatus.enemyHP <= MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].phaseHPLine[2])
                        {
                            currentPhase = 3;

                            bigGroupId = Random.Range(MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].paperNum[0] + MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].paperNum[1], MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].paperNum[0] + MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].paperNum[1] + MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].paperNum[2]);

                        }
                        else if (GameStatus.enemyHP <= MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].phaseHPLine[1])
                        {
                            currentPhase = 2;

                            bigGroupId = Random.Range(MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].paperNum[0], MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].paperNum[0] + MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].paperNum[1]);
                        }
                        else
                        {
                            currentPhase = 1;

                            bigGroupId = Random.Range(0, MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].paperNum[0]);

                        }

                        GameStatus.hasReadMindInThisRound = true;

                    }

                    spriteShowNum1 = MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindPaper[bigGroupId].elementBasicNum;
                    spriteShowNum2 = Random.Range(0, MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindPaper[bigGroupId].elementRandomNum + 1);

                    spriteShowNum = spriteShowNum1 + spriteShowNum2;


                    for (int i = 1; i <= spriteShowNum; i++)
                    {
                        currentObjectId[i-1] = MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindPaper[bigGroupId].elementSpriteId[i-1];

                        spritePositionXList[i - 1] = Random.Range(MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindPaper[bigGroupId].positionXRange[i - 1].x, MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindPaper[bigGroupId].positionXRange[i - 1].y);
                        spritePositionYList[i - 1] = Random.Range(MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindPaper[bigGroupId].positionYRange[i - 1].x, MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindPaper[bigGroupId].positionYRange[i - 1].y);
                        spritePositionZList[i - 1] = MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindPaper[bigGroupId].positionZ[i - 1];

                        spriteScaleList[i - 1] = MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindPaper[bigGroupId].scale[i - 1];

                    }

                    break;
                // Same selection as case 1, using scissorNum and mindScissor.
                case 3:
                    if (GameStatus.hasReadMindInThisRound == false)
                    {
                        if (GameStatus.enemyHP <= MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].phaseHPLine[2])
                        {
                            currentPhase = 3;

                            bigGroupId = Random.Range(MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].scissorNum[0] + MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].scissorNum[1], MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].scissorNum[0] + MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].scissorNum[1] + MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].scissorNum[2]);

                        }
                        else if (GameStatus.enemyHP <= MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].phaseHPLine[1])
                        {
                            currentPhase = 2;

                            bigGroupId = Random.Range(MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].scissorNum[0], MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].scissorNum[0] + MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].scissorNum[1]);
                        }
                        else
                        {
                            currentPhase = 1;

                            bigGroupId = Random.Range(0, MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].scissorNum[0]);

                        }

                        GameStatus.hasReadMindInThisRound = true;

                    }

                    spriteShowNum1 = MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindScissor[bigGroupId].elementBasicNum;
                    spriteShowNum2 = Random.Range(0, MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindScissor[bigGroupId].elementRandomNum + 1);

                    spriteShowNum = spriteShowNum1 + spriteShowNum2;


                    for (int i = 1; i <= spriteShowNum; i++)
                    {
                        currentObjectId[i-1] = MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindScissor[bigGroupId].elementSpriteId[i-1];

                        spritePositionXList[i - 1] = Random.Range(MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindScissor[bigGroupId].positionXRange[i - 1].x, MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindScissor[bigGroupId].positionXRange[i - 1].y);
                        spritePositionYList[i - 1] = Random.Range(MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindScissor[bigGroupId].positionYRange[i - 1].x, MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindScissor[bigGroupId].positionYRange[i - 1].y);
                        spritePositionZList[i - 1] = MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindScissor[bigGroupId].positionZ[i - 1];

                        spriteScaleList[i - 1] = MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].mindScissor[bigGroupId].scale[i - 1];

                    }
                    break;

            }

            // Places and scales the chosen elements at base depth 9.9 plus each slot's Z offset.
            // They are still transparent from Start or the last reading, so the move is not seen.
            for (int i = 1; i <= spriteShowNum; i++)
            {
                mindElementList[currentObjectId[i-1]-1].transform.localPosition = new Vector3(spritePositionXList[i-1],spritePositionYList[i-1],9.9f+spritePositionZList[i-1]);
                mindElementList[currentObjectId[i-1]-1].transform.localScale = spriteScaleList[i-1];
            }
           

        }



        if (rms1 == readMindStatus.reading)
        {
            // Steps are picked by CD each frame, so a frame that skips past a boundary leaves that
            // step's end value, such as alpha 1, only approached.
            CD -= Time.deltaTime;

            // Modes 0 and 1 show all elements together, and mode 1 adds the mask sweep; any other
            // mode shows the elements one after another.
            if (MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].trickMode[currentPhase - 1] == 0 || MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].trickMode[currentPhase - 1] == 1)
            {
                // For the first second of the countdown, nothing changes.
                if (CD >= t + 2)
                {
                    //Do Nothing
                }
                else if (CD >= t + 1.5f)
                {
                    for (int i = 1; i <= spriteShowNum; i++)
                    {
                        // Over half a second, alpha goes from 0 to 1 and depth drops by 10. At CD
                        // = t + 1.75, elapsed time is 0.25, alpha is 0.5 and Z is 9.9 - 5 = 4.9
                        // plus the slot offset.
                        mindElementList[currentObjectId[i-1]-1].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, (t + 2 - CD) * 2);
                        mindElementList[currentObjectId[i-1]-1].transform.localPosition = new Vector3(spritePositionXList[i-1],spritePositionYList[i-1],9.9f-(t+2-CD)*20+spritePositionZList[i-1]);
                    }
                    if (MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].trickMode[currentPhase - 1] == 1)
                    {
                        rmmask.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                        // The mask turns opaque at the left edge, x -7.4, and moves in depth with
                        // the elements.
                        rmmask.transform.localPosition = new Vector3(-7.4f, 0, 9.9f - (t + 2 - CD) * 20);
                    }
                }
                else if (CD >= 1.5f)
                {
                    if (MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].trickMode[currentPhase - 1] == 1)
                    {
                        // Sweeps the mask across 14.8 units during the t-second hold. At CD = t +
                        // 1.5, x is -7.4; halfway it is 0; at CD = 1.5 it reaches 7.4.
                        rmmask.transform.localPosition = new Vector3(7.4f - (CD - 1.5f) / t * 14.8f, 0, -0.1f);
                    }
                }
                else if (CD >= 1)
                {
                    for (int i = 1; i <= spriteShowNum; i++)
                    {
                        // Mirror of the fade in: alpha goes from 1 to 0 and depth rises by 10. At
                        // CD = 1.25, alpha is 0.5 and Z is -0.1 + 5 = 4.9 plus the offset.
                        mindElementList[currentObjectId[i-1]-1].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, (CD - 1f) * 2);

                        mindElementList[currentObjectId[i-1]-1].transform.localPosition = new Vector3(spritePositionXList[i-1], spritePositionYList[i-1],-0.1f+ (1.5f-CD)*20+spritePositionZList[i-1]);
                    }
                    if (MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].trickMode[currentPhase - 1] == 1)
                    {
                        // The mask stays at the right edge and moves back in depth with the
                        // elements.
                        rmmask.transform.localPosition = new Vector3(7.4f, 0, -0.1f + (1.5f - CD) * 20);
                    }
                }
                else if (CD >= 0)
                {
                    for (int i = 1; i <= spriteShowNum; i++)
                    {
                        // Forces full transparency for the last second, covering any alpha that a
                        // skipped frame left above 0.
                        mindElementList[currentObjectId[i-1]-1].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                    }
                    if (MapBank.myMap.stageList[GameStatus.currentFightStageId - 1].trickMode[currentPhase - 1] == 1)
                    {
                        rmmask.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                    }
                }
                else
                {
                    // Finishing restores the default scale and hands control back to the fight
                    // scene. Positions stay as they are until the next reading sets them.
                    for (int i = 1; i <= spriteShowNum; i++)
                    {
                        mindElementList[currentObjectId[i-1]-1].transform.localScale = new Vector3(1.6f, 1.6f);
                    }

                    rms1 = readMindStatus.notreading;
                    GameStatus.currentSceneState = GameStatus.sceneState.fight;



                }
            }
            else
            {
                // Splits the t + 1 seconds from CD = t + 2 down to 1 into equal slots, one per
                // element. With t = 3 and 4 elements, oneT is 1 and element 2 runs while CD is
                // between 4 and 3.
                float oneT = (t + 1) / spriteShowNum;
                if (CD >= t + 2)
                {
                    //Do Nothing
                }
                
                else if (CD >= 1)
                {
                    for (int i = 1; i <= spriteShowNum; i++)
                    {
                        // At a shared boundary, both neighbouring slots match for that frame.
                        if (CD <= (t + 2) - oneT * ((float)i-1) && CD >= (t + 2) - oneT * ((float)i))
                        {
                            mindElementList[currentObjectId[i-1] -1].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                            // Within its slot, an element is opaque and moves from Z 9.9 to -30.1,
                            // and the stage Z offsets are not added. Halfway through, Z is 9.9 -
                            // 20 = -10.1. After its slot, it keeps its last alpha and depth until
                            // CD drops below 1.
                            mindElementList[currentObjectId[i-1]-1].transform.localPosition = new Vector3(spritePositionXList[i-1], spritePositionYList[i-1], 9.9f-((t+2-oneT*((float)i-1)-CD)/oneT)*40);
                        }
                    }
                }
                else if (CD >= 0)
                {
                    for (int i = 1; i <= spriteShowNum; i++)
                    {
                        // All elements are hidden at once for the final second.
                        mindElementList[currentObjectId[i-1] -1].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                    }
                   
                }
                else
                {
                    for (int i = 1; i <= spriteShowNum; i++)
                    {
                        mindElementList[currentObjectId[i-1] -1].transform.localScale = new Vector3(1.6f, 1.6f);
                    }

                    // Same finish as the other modes: rms1 goes back to notreading and the fight
                    // scene resumes.
                    rms1 = readMindStatus.notreading;
                    GameStatus.currentSceneState = GameStatus.sceneState.fight;



                }

            }









        }
    }

    /// <summary>
    /// Reading state held in rms1; Update switches between notreading and reading.
    /// </summary>
    enum readMindStatus
    {
        notreading,
        beforereading,
        reading,
        afterreading

    }
}
