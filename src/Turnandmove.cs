/*
 * Drives a Unity camera through the game: it runs the intro timers, reads touch, mouse and
 * keyboard input for every screen state, and animates grid-based turning, stepping, falling and
 * rising. Update calls logicUpdate and then displayUpdate. logicUpdate branches first on the pause
 * and help overlays, and otherwise on GameStatus.currentSceneState. displayUpdate finishes a
 * delayed load placement and applies a one-shot camera mask change. Most state lives in the static
 * GameStatus and MapBank.myMap, which this class reads and writes each frame, while ScriptAction
 * carries out saves, scene actions and fights. One countdown field is shared by the timed states,
 * so a state reads whatever value the previous one left unless it sets the timer itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class Turnandmove : MonoBehaviour {
	/// <summary>
	/// Sprite faded in and out during the logo state. Start makes it fully transparent, and the end
	/// of the fade moves it to layer 1.
	/// </summary>
	public GameObject logo;

	/// <summary>
	/// Screen point where the current touch or mouse press began. On release, a swipe is measured
	/// from here to endPosition.
	/// </summary>
	private Vector2 startPosition = new Vector2 (0, 0);
	private Vector2 endPosition = new Vector2 (0, 0);
	private Vector2 deltaPosition = new Vector2 (0, 0);
	/// <summary>
	/// deltaPosition rescaled to a 1920×1080 reference so the swipe thresholds mean the same on
	/// every resolution. For example, a 150-pixel drag on a 960-wide screen becomes 300.
	/// </summary>
	private Vector2 stdDeltaPosition = new Vector2 (0, 0);

	/// <summary>
	/// Distance from the camera to the cell centre it pivots around when turning. The same 4.8
	/// appears as a literal in every grid-to-world formula below, so the two must stay equal.
	/// </summary>
	private float turnradius = 4.8f;

	//0-notmoving,1-turning left,2-turning right,3-moving forward
	private enum Movingstatus{
		notmoving,
		turningleft,
		turningright,
		movingforward
	}
	/// <summary>
	/// Animation phase of the walk state. New turns or steps start only while this is notmoving, so
	/// queued input waits until the current animation ends.
	/// </summary>
	private Movingstatus ms1;
	/// <summary>
	/// Shared timer in seconds. The adjusting, logo, prefight, drop and walk-animation states count
	/// it down, while revive and scenejump count it up. Each state reads it only while that state
	/// is active.
	/// </summary>
	private float CD;

	/// <summary>
	/// Seconds left between the last story page and either returning to walk or starting a fight;
	/// it only runs while isInCDStoryToWalk is true.
	/// </summary>
	private float CD_storytowalk;
	/// <summary>
	/// Seconds left before displayUpdate places the camera for a loaded save; Update drains it
	/// while isLoadingGame is true.
	/// </summary>
	private float CD_loadgame;

	/******** about gameover ********/
	private const float heroheight=5.4f;
	/// <summary>
	/// Yaw used for the east and west fall poses; north uses 0 and south uses 180.
	/// </summary>
	private const float dropAngle=90.0f;
	/// <summary>
	/// The drop countdown starts at dropTime minus dropTimeFix, which is 1.5 seconds and matches
	/// the 1.5 used in the fall and rise angle formulas.
	/// </summary>
	private const float dropTime=2f;
	private const float dropTimeFix=0.5f;
	/// <summary>
	/// Camera pose captured on the first pregameover frame. Both the fall and the later revive are
	/// computed as offsets from this position.
	/// </summary>
	private Vector3 positionBeforeDrop = new Vector3 (0, 0);
	private Quaternion rotationBeforeDrop = new Quaternion ();
	/// <summary>
	/// Angular acceleration in degrees per second squared for the fall; Start sets it to 45. Over
	/// 1.5 seconds it tilts the camera by 0.5 × 45 × 1.5² ≈ 50.6 degrees.
	/// </summary>
	private float a;
	/// <summary>
	/// Becomes true once the fall has been set up, so the pre-drop pose is captured only on the
	/// first pregameover frame.
	/// </summary>
	private bool isFallingDown;
	/******** end ********/

	/******** about revive ********/
	private bool isRiseUp;
	/******** end ********/

	private bool isInCDStoryToWalk;
	/// <summary>
	/// Set by the title's load action. While it is true, Update drains CD_loadgame and
	/// displayUpdate waits for that timer to reach zero.
	/// </summary>
	private bool isLoadingGame;
	/// <summary>
	/// Queued input for the walk animation. The turn counters are capped at 1, but holding the
	/// forward key adds one step per frame, so several steps can queue. Releasing a movement key
	/// clears all three counters.
	/// </summary>
	private int moveForwardStacks;
	private int turnLeftStacks;
	private int turnRightStacks;

	/// <summary>
	/// Set on every fight frame. The first walk frame after a fight uses it to re-anchor the swipe
	/// start to the current touch instead of a point from before the fight.
	/// </summary>
	private bool previousFrameIsInFight;

	/// <summary>
	/// Event id returned by the current cell's click test; a positive value means the click hit an
	/// event.
	/// </summary>
	private int currentCellEventId;

	/// <summary>
	/// Registers the ad callbacks, sets the platform flags, places the camera at its intro pose,
	/// and restores from player preferences whether the signal event has already happened.
	/// </summary>
	void Start(){
		Vungle.init ("YOUR_VUNGLE_APP_ID", "YOUR_VUNGLE_APP_ID" ,string.Empty);
		initializeEventHandlers ();

		// Non-Windows platforms clear the Windows flag, which disables every keyboard and mouse
		// branch in logicUpdate. Windows instead marks the ad as already watched, so its game-over
		// screen takes the single-button layout.
		if(SystemInfo.operatingSystemFamily!=OperatingSystemFamily.Windows){
			GameStatus.isInWindows = false;
		}
		else if(SystemInfo.operatingSystemFamily==OperatingSystemFamily.Windows){
			GameStatus.haveWatchedAD = true;
		}

		ms1 = Movingstatus.notmoving;
		gameObject.transform.position=new Vector3(19.2f,-40f,19.2f);
		// Sets the fall acceleration used by the pregameover and reviveatonce formulas.
		a=45f;

		// The AudioSource is played each time a forward step starts; stopping it here keeps it
		// silent until then.
		this.GetComponent<AudioSource>().Stop();

		logo.GetComponent<SpriteRenderer> ().color = new Color(1,1,1,0);

		// Gives the adjusting state one second before the logo fade begins.
		CD = 1;

		if (GameStatus.isInWindows) {
		} else {
			// Caps the width at 960 and keeps the aspect ratio using integer math. For example,
			// 1920×1080 becomes 960 × 1080 / 1920 = 540 high, and 2340×1080 becomes 960×443 after
			// truncation.
			if (Screen.width > 960) {
				Screen.SetResolution (960, 960 * Screen.height / Screen.width, true);
			}
		}

		// 32 is 1 << 5, so only layer 5 is drawn during adjusting and logo. The end of the logo
		// fade widens this to layers 5 and 12.
		this.GetComponent<Camera>().cullingMask = 32;

		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run takes the else branch. A
		// stored 1 raises both signal flags, not just signalHasFallen.
		if (PlayerPrefs.GetInt ("_signalHasFallen") == 1) {
			GameStatus.signalHasFallen = true;
			GameStatus.signalFallStart = true;
		} else {
			GameStatus.signalHasFallen = false;
		}
	}

	/// <summary>
	/// Forwards app pause and resume to the ad SDK so it suspends and resumes along with the app.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			Vungle.onPause ();
		} else {
			Vungle.onResume ();
		}
	}

	/// <summary>
	/// The load countdown drains before logicUpdate, and displayUpdate runs after it, so a load
	/// timer that reaches zero this frame is placed in the same frame.
	/// </summary>
	void Update(){
		if (isLoadingGame) {
			CD_loadgame -= Time.deltaTime;
		}

		logicUpdate ();
		displayUpdate ();
	}

	/// <summary>
	/// Runs one frame of game logic. The intro timers run first, whatever overlay is open. After
	/// that, the pause menu takes all input, else the help menu does, else the case for the current
	/// scene state. Each case polls touch (single finger only) and, on Windows, the mouse and keys.
	/// </summary>
	private void logicUpdate(){
		//*************** about gameover ***************
		//下落时从甩出屏幕到落到垫子上的位移
		float dy = 0f;
		//水平位移
		float dz = 0f;
		float dx = 0f;

		//下落时的旋转角度
		float angx = 0f;
		float angy = 0f;
		float angz = 0f;

		//三角函数要求的是弧度,默认输入是角度制的,需要进行一次转换.
		//************** end ***************

		if (GameStatus.currentSceneState == GameStatus.sceneState.adjusting) {
			// CD is 1 from Start, so this state lasts about one second before the logo fade starts
			// with a fresh 4-second timer.
			CD -= Time.deltaTime;
			if (CD <= 0) {
				CD = 4.0f;
				GameStatus.currentSceneState = GameStatus.sceneState.logo;
			}
		} else if (GameStatus.currentSceneState == GameStatus.sceneState.logo) {
			CD -= Time.deltaTime;
			// Fade timeline as CD runs from 4 to 0. Alpha rises from 0 to 1 over the first second
			// as 4 − CD, holds at 1 for two seconds, then falls with CD. For example, CD 3.5 gives
			// alpha 0.5 and CD 0.25 gives 0.25.
			if (CD >= 3.0f) {
				logo.GetComponent<SpriteRenderer> ().color = new Color(1,1,1,4-CD);
			}
			else if (CD >= 1.0f) {
				logo.GetComponent<SpriteRenderer> ().color = new Color(1,1,1,1);
			}
			else if (CD > 0) {
				logo.GetComponent<SpriteRenderer> ().color = new Color(1, 1, 1, CD);
			} else {
				// Leaving the logo: switch to the title, start title music, show layers 5 and 12,
				// and move the logo to layer 1, which that mask does not draw.
				CD = 0;
				logo.GetComponent<SpriteRenderer> ().color = new Color(1,1,1,0);
				GameStatus.currentSceneState = GameStatus.sceneState.title;
				ScriptAction.changeBGM (1);
				this.GetComponent<Camera> ().cullingMask = 1 << 12 | 1 << 5;
				logo.layer = 1;
			}
		}

		// The overlay menus take priority over the scene state. While either is open, the walk,
		// fight and story input below is ignored and their animations do not advance.
		if (GameStatus.isOnPauseMenu) {
			// Touches act on release. Unity's Input coordinates are pixels measured from the
			// bottom-left corner, which is why every hit box below divides by the screen size and
			// compares fractions.
			if (Input.touchCount == 1) {
				if (Input.touches [0].phase == TouchPhase.Ended) {
					checkPauseMenuClick (Input.touches [0].position.x, Input.touches [0].position.y);
				}
			}
			if (GameStatus.isInWindows) {
				if (Input.GetMouseButtonUp (0)) {
					checkPauseMenuClick (Input.mousePosition.x, Input.mousePosition.y);
				} else if (Input.GetKeyUp (KeyCode.Q)) {
					Application.Quit ();
				} else if (Input.GetKeyUp (KeyCode.R)) {
					ScriptAction.resetGame ();
					ScriptAction.playStory (1);
				}
			}
		} 
		else if (GameStatus.isOnHelpMenu) {
			if (Input.touchCount == 1) {
				if (Input.touches [0].phase == TouchPhase.Ended) {
					checkHelpMenuClick (Input.touches [0].position.x, Input.touches [0].position.y);
				}
			}
			if (GameStatus.isInWindows) {
				if (Input.GetMouseButtonUp (0)) {
					checkHelpMenuClick (Input.mousePosition.x, Input.mousePosition.y);
				} else if (Input.GetKeyUp (KeyCode.Q)) {
					Application.OpenURL ("https://chat.example/group");
				} else if (Input.GetKeyUp (KeyCode.W)) {
					Application.OpenURL ("https://social.example/studio");
				} else if (Input.GetKeyUp (KeyCode.T)) {
					Application.OpenURL ("https://store.example/developer");
				} else if (Input.GetKeyUp (KeyCode.Backspace) || Input.GetKeyUp (KeyCode.Space) || Input.GetKeyUp (KeyCode.Return) || Input.GetKeyUp (KeyCode.F1)) {
					GameStatus.isOnHelpMenu = false;
				}
			}
		} 
		else {
			// Per-state input and animation. The pregameover, reviveatonce, preprefight, prefight
			// and scenejump states advance on timers without reading input.
			switch (GameStatus.currentSceneState) {
			case GameStatus.sceneState.title:
				if (Input.touchCount == 1) {
					if (Input.touches [0].phase == TouchPhase.Began) {
						startPosition.x = Input.touches [0].position.x;
						startPosition.y = Input.touches [0].position.y;
					}
					if (Input.touches [0].phase == TouchPhase.Ended) {
						checkTitleClick (Input.touches [0].position.x, Input.touches [0].position.y);
					}
				}
				if (GameStatus.isInWindows) {
					if (Input.GetMouseButtonUp (0)) {
						checkTitleClick (Input.mousePosition.x, Input.mousePosition.y);
					} 
					else if (Input.GetKeyUp (KeyCode.Space)) {
						GameStatus.currentSceneState = GameStatus.sceneState.authorinfo;
					}
					else if (Input.GetKeyUp (KeyCode.Return)) {
						ScriptAction.loadGame ();
						isLoadingGame = true;
						CD_loadgame = 1f;
					}
				}
				// Slow yaw spin of 15 degrees per second behind the title and author screens.
				this.GetComponent<Transform> ().Rotate (new Vector3 (0, 15, 0) * Time.deltaTime);
				break;
			case GameStatus.sceneState.authorinfo:
				if (Input.touchCount == 1) {
					if (Input.touches [0].phase == TouchPhase.Ended) {
						checkAuthorInfoClick (Input.touches [0].position.x, Input.touches [0].position.y);
					}
				}
				if (GameStatus.isInWindows) {
					if (Input.GetMouseButtonUp (0)) {
						checkAuthorInfoClick (Input.mousePosition.x, Input.mousePosition.y);
					} 
					else if (Input.GetKeyUp (KeyCode.Q)) {
						Application.OpenURL ("https://chat.example/group");
					}
					else if (Input.GetKeyUp (KeyCode.W)) {
						Application.OpenURL ("https://social.example/studio");
					}
					else if (Input.GetKeyUp (KeyCode.T)) {
						Application.OpenURL ("https://store.example/developer");
					}
					else if (Input.GetKeyUp (KeyCode.Backspace) || Input.GetKeyUp (KeyCode.Space) || Input.GetKeyUp (KeyCode.Return)) {
						GameStatus.currentSceneState = GameStatus.sceneState.title;
					}
				}
				this.GetComponent<Transform> ().Rotate (new Vector3 (0, 15, 0) * Time.deltaTime);
				break;
			case GameStatus.sceneState.showstory:
				// After the last page, input is ignored for one second. Then a positive fight id
				// on the story starts a fight; otherwise walking resumes. Story ids are 1-based,
				// hence the − 1 index.
				if (isInCDStoryToWalk) {
					CD_storytowalk -= Time.deltaTime;
					if (CD_storytowalk <= 0) {
						isInCDStoryToWalk = false;
						if (MapBank.myMap.storyList [GameStatus.currentStoryId-1].fightIdAfterStory > 0) {
							ScriptAction.gotoFight (MapBank.myMap.storyList [GameStatus.currentStoryId-1].fightIdAfterStory);
						}
						else{
							GameStatus.currentSceneState = GameStatus.sceneState.walk;
						}
					}
					// Clearing the queues keeps steps or turns that were queued before the story
					// from playing once walking resumes.
					moveForwardStacks = 0;
					turnLeftStacks = 0;
					turnRightStacks = 0;
				} else {
					if (Input.touchCount == 1) {
						if (Input.touches [0].phase == TouchPhase.Began) {
							startPosition.x = Input.touches [0].position.x;
							startPosition.y = Input.touches [0].position.y;
						}
						if (Input.touches [0].phase == TouchPhase.Ended) {
							// A release in the top band, 83.5%–98.8% of the height, goes to the
							// system buttons; a release anywhere else advances the page.
							if (Input.touches [0].position.y / Screen.height > 0.835f && Input.touches [0].position.y / Screen.height < 0.988f) {
								checkSystemBtns (Input.touches [0].position.x, Input.touches [0].position.y);
							} else {
								turnPage ();
							}
						}
					}
					if (GameStatus.isInWindows) {
						if (Input.GetMouseButtonUp (0)) {
							if (Input.mousePosition.y / Screen.height > 0.835f && Input.mousePosition.y / Screen.height < 0.988f) {
								checkSystemBtns (Input.mousePosition.x, Input.mousePosition.y);
							} else {
								turnPage ();
							}
						} 
						else if (Input.GetKeyUp (KeyCode.F1)) {
							if (!GameStatus.isOnHelpMenu) {
								GameStatus.isOnHelpMenu = true;
							}
						}
						else if(Input.GetKeyUp(KeyCode.F2) || Input.GetKeyUp(KeyCode.M))
						{
							// F2 or M toggles between mute and full volume; any positive volume
							// counts as on.
							if (GameStatus.globalVolume > 0) {
								GameStatus.globalVolume = 0;
							}
							else{
								GameStatus.globalVolume = 1;
							}
						}
						else if (Input.GetKeyUp (KeyCode.Return) || Input.GetKeyUp (KeyCode.Space)) {
							turnPage ();
						}
					}
				}
				break;
			// readmind takes no input in this class.
			case GameStatus.sceneState.readmind:
				break;
			case GameStatus.sceneState.pregameover:
				// The first frame only sets up the fall: it starts the 1.5-second timer, sets the
				// flag, and snapshots the pose so later frames can offset from it.
				if (!isFallingDown) {
					CD = dropTime - dropTimeFix;
					isFallingDown = true;

					positionBeforeDrop = gameObject.transform.position;
					rotationBeforeDrop = gameObject.transform.rotation;
				} else {
					CD -= Time.deltaTime;
					// The tilt grows with the square of elapsed time t = 1.5 − CD, as angz = 0.5 ×
					// a × t²: 22.5° at t = 1 and 50.6° at the end. The camera swings on a circle
					// of radius heroheight, so dx = −sin(angz) × 5.4 and the drop is 5.4 − √(5.4²
					// − dx²). At the end dx ≈ −4.17 and dy ≈ −1.97.
					if (CD >= 0) {
						//下落时模型的旋转
						switch (GameStatus.currentFaceDirection) {
						case GameStatus.faceDirection.north:
							angx = 0f;
							angy = 0f;
							angz = 0.5f * a * (1.5f - CD) * (1.5f - CD);
							dx = -Mathf.Sin (angz / 180 * 3.14f) * heroheight;
							dy = -(heroheight - Mathf.Sqrt (heroheight * heroheight - dx * dx));
							dz = 0f;
							break;
						// East and west split the sideways swing between x and z with factors 0.5
						// and 0.866, the sine and cosine of 30°. Because dx here is half the
						// swing, the 4 × dx² in dy restores the full swing length squared.
						case GameStatus.faceDirection.east:
							angx = 0f;
							angy = dropAngle;
							angz = -0.5f * a * (1.5f - CD) * (1.5f - CD);
							dx = Mathf.Sin (-angz / 180 * 3.14f) * heroheight * 0.5f;
							dz = -Mathf.Sin (-angz / 180 * 3.14f) * heroheight * 0.866f;
							dy = -(heroheight - Mathf.Sqrt (heroheight * heroheight - dx * dx * 4));
							break;
						case GameStatus.faceDirection.south: 
							angx = 0f;
							angy = 180f;
							angz = -0.5f * a * (1.5f - CD) * (1.5f - CD);
							dx = -Mathf.Sin (-angz / 180 * 3.14f) * heroheight;
							dy = -(heroheight - Mathf.Sqrt (heroheight * heroheight - dx * dx));
							dz = 0f;
							break;
						case GameStatus.faceDirection.west:
							angx = 0f;
							angy = -dropAngle;
							angz = 0.5f * a * (1.5f - CD) * (1.5f - CD);
							dx = -Mathf.Sin (angz / 180 * 3.14f) * heroheight * 0.5f;
							dz = -Mathf.Sin (angz / 180 * 3.14f) * heroheight * 0.866f;
							dy = -(heroheight - Mathf.Sqrt (heroheight * heroheight - dx * dx * 4));
							break;
						}

						// Each frame rebuilds the position from the snapshot rather than adding to
						// the last frame's value, so uneven frame times do not make the pose
						// drift.
						gameObject.transform.position = new Vector3 (positionBeforeDrop.x + dx, positionBeforeDrop.y + dy, positionBeforeDrop.z + dz);
						gameObject.transform.rotation = Quaternion.Euler (angx, angy, angz);
					} else {
						// When the timer runs out, the game-over screen starts and isFallingDown
						// is cleared so the next pregameover sets up a new fall.
						CD = 0;
						GameStatus.currentSceneState = GameStatus.sceneState.gameover;
						GameStatus.gameOverStart = true;
						isFallingDown = false;
					}
				}
				break;
			case GameStatus.sceneState.gameover:
			// A release on the continue button, or Backspace, Return or Escape on Windows, runs
			// script action 6 with the current scene id.
			if (Input.touchCount == 1) {
					if (Input.touches [0].phase == TouchPhase.Ended) {
						checkGameOverClick (Input.touches [0].position.x, Input.touches [0].position.y);
					}
				}
				if (GameStatus.isInWindows) {
					if (Input.GetMouseButtonUp (0)) {
						checkGameOverClick (Input.mousePosition.x, Input.mousePosition.y);
					} 
					else if (Input.GetKeyUp (KeyCode.Backspace) || Input.GetKeyUp (KeyCode.Return) || Input.GetKeyUp (KeyCode.Escape)) {
						ScriptAction.doScriptAction (6, GameStatus.currentSceneId);
					}
				}
				break;
			case GameStatus.sceneState.afteradvertisement:
				if (Input.touchCount == 1) {
					if (Input.touches [0].phase == TouchPhase.Ended) {
						// Continue box after a completed ad, near the middle of the screen:
						// 44.5%–55.7% across and 33.7%–46.5% up. A hit runs script action 7.
						if (Input.touches [0].position.y / Screen.height > 0.337f && Input.touches [0].position.y / Screen.height < 0.465f && Input.touches [0].position.x / Screen.width > 0.445f && Input.touches [0].position.x / Screen.width < 0.557f) {
							ScriptAction.doScriptAction (7, GameStatus.currentSceneId);
						}
					}
				}
				if (GameStatus.isInWindows) {
					if(Input.GetMouseButtonUp(0))
					{
						if (Input.mousePosition.y / Screen.height > 0.337f && Input.mousePosition.y / Screen.height < 0.465f && Input.mousePosition.x / Screen.width > 0.445f && Input.mousePosition.x / Screen.width < 0.557f) {
							ScriptAction.doScriptAction (7, GameStatus.currentSceneId);
						}
					}
				}
				break;
			case GameStatus.sceneState.reviveatonce:
				// Revive mirrors the fall. CD counts up from 0, so t = 1.5 − CD falls from 1.5 to
				// 0 and the tilt returns from about 50.6° to upright. It is anchored on the
				// positionBeforeDrop snapshot taken when the fall began.
				if (!isRiseUp) {
					CD = 0;
					isRiseUp = true;
				} else {
					CD += Time.deltaTime;
					if (CD <= 1.5f) {
						//下落时模型的旋转
						switch (GameStatus.currentFaceDirection) {
						case GameStatus.faceDirection.north:
							angx = 0f;
							angy = 0f;
							angz = 0.5f * a * (1.5f - CD) * (1.5f - CD);
							dx = -Mathf.Sin (angz / 180 * 3.14f) * heroheight;
							dy = -(heroheight - Mathf.Sqrt (heroheight * heroheight - dx * dx));
							dz = 0f;
							break;
						case GameStatus.faceDirection.east:
							angx = 0f;
							angy = dropAngle;
							angz = -0.5f * a * (1.5f - CD) * (1.5f - CD);
							dx = Mathf.Sin (-angz / 180 * 3.14f) * heroheight * 0.5f;
							dz = -Mathf.Sin (-angz / 180 * 3.14f) * heroheight * 0.866f;
							dy = -(heroheight - Mathf.Sqrt (heroheight * heroheight - dx * dx * 4));
							break;
						case GameStatus.faceDirection.south:
							angx = 0f;
							angy = 180f;
							angz = -0.5f * a * (1.5f - CD) * (1.5f - CD);
							dx = -Mathf.Sin (-angz / 180 * 3.14f) * heroheight;
							dy = -(heroheight - Mathf.Sqrt (heroheight * heroheight - dx * dx));
							dz = 0f;
							break;
						case GameStatus.faceDirection.west:
							angx = 0f;
							angy = -dropAngle;
							angz = 0.5f * a * (1.5f - CD) * (1.5f - CD);
							dx = -Mathf.Sin (angz / 180 * 3.14f) * heroheight * 0.5f;
							dz = -Mathf.Sin (angz / 180 * 3.14f) * heroheight * 0.866f;
							dy = -(heroheight - Mathf.Sqrt (heroheight * heroheight - dx * dx * 4));
							break;
						}

						gameObject.transform.position = new Vector3 (positionBeforeDrop.x + dx, positionBeforeDrop.y + dy, positionBeforeDrop.z + dz);
						gameObject.transform.rotation = Quaternion.Euler (angx, angy, angz);
					} else {
						// At 1.5 seconds the camera is upright again and the fight resumes
						// directly, without passing through prefight.
						CD = 0;
						GameStatus.currentSceneState = GameStatus.sceneState.fight;
						isRiseUp = false;
					}
				}
				break;
			case GameStatus.sceneState.preprefight:
				// preprefight lasts one frame: it starts a 2-second wait and hands over to
				// prefight.
				CD = 2f;
				GameStatus.currentSceneState = GameStatus.sceneState.prefight;
				break;
			case GameStatus.sceneState.prefight:
				CD -= Time.deltaTime;
				if (CD <= 0) {
					CD = 0;
					GameStatus.currentSceneState = GameStatus.sceneState.fight;
				}
				break;
			case GameStatus.sceneState.fight:
				// A release is tested against both the system bar and the fight buttons. Their
				// bands do not overlap (83.5% and up versus 3%–30%), so one release triggers at
				// most one of them.
				if (Input.touchCount == 1) {
					if (Input.touches [0].phase == TouchPhase.Ended) {
						checkSystemBtns (Input.touches [0].position.x, Input.touches [0].position.y);
						checkFightBtns (Input.touches [0].position.x, Input.touches [0].position.y);
					}
				}
				if (GameStatus.isInWindows) {
					if (Input.GetMouseButtonUp (0)) {
						checkSystemBtns (Input.mousePosition.x, Input.mousePosition.y);
						checkFightBtns (Input.mousePosition.x, Input.mousePosition.y);
					} else if (Input.GetKeyUp (KeyCode.F1)) {
						if (!GameStatus.isOnHelpMenu) {
							GameStatus.isOnHelpMenu = true;
						}
					}
					else if (Input.GetKeyUp (KeyCode.F2) || Input.GetKeyUp (KeyCode.M)) {
						if (GameStatus.globalVolume > 0) {
							GameStatus.globalVolume = 0;
						} else {
							GameStatus.globalVolume = 1;
						}
					} else if (Input.GetKeyUp (KeyCode.Q)) {
						// Q, W and E pick choices 1–3 and R picks the 6-MP option, the same as the
						// four bottom buttons in checkFightBtns.
						GameStatus.playerChoice = 1;
						ScriptAction.checkFightRound ();
					} else if (Input.GetKeyUp (KeyCode.W)) {
						GameStatus.playerChoice = 2;
						ScriptAction.checkFightRound ();
					} else if (Input.GetKeyUp (KeyCode.E)) {
						GameStatus.playerChoice = 3;
						ScriptAction.checkFightRound ();
					} else if (Input.GetKeyUp (KeyCode.R)) {
						// Spending MP records previousMP first so the bar can animate from the old
						// value, then switches rendering to layers 5, 9 and 9 + sceneId.
						if (GameStatus.playerMP >= 6) {
							GameStatus.previousMP = GameStatus.playerMP;
							GameStatus.playerMP = GameStatus.playerMP - 6;
							GameStatus.mpBarChangeStart = true;
							ScriptAction.doScriptAction (5, 0);
							this.GetComponent<Camera> ().cullingMask = 1 << 5 | 1 << 9 | 1 << (9 + GameStatus.currentSceneId);
						} else {
							GameStatus.isLackingMP = true;
						}
					}
				}
				previousFrameIsInFight = true;
				break;
			// While a round resolves, only the system bar responds.
			case GameStatus.sceneState.fightround:
				if (Input.touchCount == 1) {
					if (Input.touches [0].phase == TouchPhase.Ended) {
						checkSystemBtns (Input.touches [0].position.x, Input.touches [0].position.y);
					}
				}
				if (GameStatus.isInWindows) {
					if (Input.GetMouseButtonUp (0)) {
						checkSystemBtns (Input.mousePosition.x, Input.mousePosition.y);
					}
				}
				break;
			case GameStatus.sceneState.scenejump:
				// Waits just over a second of accumulated time, then teleports to the target
				// scene's start pose and grid cell, saves, and runs the start cell's function if
				// it has one.
				CD += Time.deltaTime;
				if (CD > 1) {
					gameObject.transform.position = MapBank.myMap.sceneList [GameStatus.sceneJumpId].startPosition;
					gameObject.transform.rotation = MapBank.myMap.sceneList [GameStatus.sceneJumpId].startRotation;
					GameStatus.currentCameraRotation = gameObject.transform.rotation;
					GameStatus.currentSceneState = GameStatus.sceneState.walk;
					GameStatus.currentCoordinateRow = MapBank.myMap.sceneList [GameStatus.sceneJumpId].startCoordinateRow;
					GameStatus.currentCoordinateCol = MapBank.myMap.sceneList [GameStatus.sceneJumpId].startCoordinateCol;
					GameStatus.currentFaceDirection = MapBank.myMap.sceneList [GameStatus.sceneJumpId].startFaceDirection;
					ScriptAction.saveGame ();
					CD = 0;

					// A cell function id of 0 means the cell has no action.
					if (MapBank.myMap.sceneList [GameStatus.currentSceneId].cellFunctionId [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol] > 0) {
						ScriptAction.doScriptAction (MapBank.myMap.sceneList [GameStatus.currentSceneId].cellFunctionId [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol],
							MapBank.myMap.sceneList [GameStatus.currentSceneId].cellCoef [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol]);
					}
					// Scenes 1–4 render layer 5, layer 8 and the scene's own layer 9 + id; for
					// example, scene 2 shows layers 5, 8 and 11.
					if (GameStatus.currentSceneId >= 1 && GameStatus.currentSceneId <= 4) {
						this.GetComponent<Camera> ().cullingMask = 1 << 5 | 1 << 8 | 1 << (9 + GameStatus.currentSceneId);
					}
				}
				break;
			case GameStatus.sceneState.walk:
				/*************************触屏事件*************************************/
				if (Input.touchCount == 1) {
					// A touch that began during the fight reports no Began phase here, so its
					// start is re-anchored on the first walk frame.
					if (previousFrameIsInFight) {
						previousFrameIsInFight = false;
						startPosition.x = Input.touches [0].position.x;
						startPosition.y = Input.touches [0].position.y;
					}
					if (Input.touches [0].phase == TouchPhase.Began) {
						startPosition.x = Input.touches [0].position.x;
						startPosition.y = Input.touches [0].position.y;
					} else if (Input.touches [0].phase == TouchPhase.Ended) {
						endPosition.x = Input.touches [0].position.x;
						endPosition.y = Input.touches [0].position.y;
						deltaPosition.x = endPosition.x - startPosition.x;
						deltaPosition.y = endPosition.y - startPosition.y;
						// Swipe test: the raw drag must exceed 110 pixels, then its scaled x must
						// exceed 96 and outweigh y. A rightward drag turns left and a leftward
						// drag turns right. For example, on a 960×540 screen a drag of (+150, +20)
						// is 151 pixels long and scales to (300, 40), so it queues a left turn.
						stdDeltaPosition.x = deltaPosition.x / Screen.width * 1920f;
						stdDeltaPosition.y = deltaPosition.y / Screen.height * 1080f;
						if (Mathf.Sqrt (deltaPosition.x * deltaPosition.x + deltaPosition.y * deltaPosition.y) > 110) {
							if (stdDeltaPosition.x > 96 && Mathf.Abs (stdDeltaPosition.x) > Mathf.Abs (stdDeltaPosition.y)) {
								turnLeftStacks++;
								if (turnLeftStacks > 1) {
									turnLeftStacks = 1;
								}
								turnRightStacks = 0;
								moveForwardStacks = 0;
							} else if (stdDeltaPosition.x < -96 && Mathf.Abs (stdDeltaPosition.x) > Mathf.Abs (stdDeltaPosition.y)) {
								turnRightStacks++;
								if (turnRightStacks > 1) {
									turnRightStacks = 1;
								}
								turnLeftStacks = 0;
								moveForwardStacks = 0;
							}
						} else {
							// Only drags of 110 pixels or less are treated as clicks; a longer
							// drag that is mostly vertical does nothing.
							checkWalkClick (Input.touches [0].position.x, Input.touches [0].position.y);
						}
					}
				}
				/************************PC端事件************************************/
				if (GameStatus.isInWindows) {
					// On Windows the re-anchor is just a flag reset, since the mouse branch
					// records its own start on button down.
					if (previousFrameIsInFight) {
						previousFrameIsInFight = false;
					}
					if (Input.GetMouseButtonDown (0)) {
						startPosition.x = Input.mousePosition.x;
						startPosition.y = Input.mousePosition.y;
					} else if (Input.GetMouseButtonUp (0)) {
						endPosition.x = Input.mousePosition.x;
						endPosition.y = Input.mousePosition.y;
						deltaPosition.x = endPosition.x - startPosition.x;
						deltaPosition.y = endPosition.y - startPosition.y;
						stdDeltaPosition.x = deltaPosition.x / Screen.width * 1920f;
						stdDeltaPosition.y = deltaPosition.y / Screen.height * 1080f;
						if (Mathf.Sqrt (deltaPosition.x * deltaPosition.x + deltaPosition.y * deltaPosition.y) > 110) {
							if (stdDeltaPosition.x > 96 && Mathf.Abs (stdDeltaPosition.x) > Mathf.Abs (stdDeltaPosition.y)) {
								turnLeftStacks++;
								if (turnLeftStacks > 1) {
									turnLeftStacks = 1;
								}
								turnRightStacks = 0;
								moveForwardStacks = 0;
							} else if (stdDeltaPosition.x < -96 && Mathf.Abs (stdDeltaPosition.x) > Mathf.Abs (stdDeltaPosition.y)) {
								turnRightStacks++;
								if (turnRightStacks > 1) {
									turnRightStacks = 1;
								}
								turnLeftStacks = 0;
								moveForwardStacks = 0;
							}
						} else {
							checkWalkClick (Input.mousePosition.x, Input.mousePosition.y);
						}
					} else if (Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.LeftArrow)) {
						moveForwardStacks = 0;
						turnLeftStacks++;
						if (turnLeftStacks > 1) {
							turnLeftStacks = 1;
						}
						turnRightStacks = 0;
					} else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)) {
						moveForwardStacks = 0;
						turnLeftStacks = 0;
						turnRightStacks++;
						if (turnRightStacks > 1) {
							turnRightStacks = 1;
						}
					} else if (Input.GetKey (KeyCode.W) || Input.GetKey (KeyCode.UpArrow)) {
						moveForwardStacks++;
						turnLeftStacks = 0;
						turnRightStacks = 0;
					} else if (Input.GetKeyUp (KeyCode.A) || Input.GetKeyUp (KeyCode.LeftArrow)) {
						moveForwardStacks = 0;
						turnLeftStacks = 0;
						turnRightStacks = 0;
					} else if (Input.GetKeyUp (KeyCode.D) || Input.GetKeyUp (KeyCode.RightArrow)) {
						moveForwardStacks = 0;
						turnLeftStacks = 0;
						turnRightStacks = 0;
					} else if (Input.GetKeyUp (KeyCode.W) || Input.GetKeyUp (KeyCode.UpArrow)) {
						moveForwardStacks = 0;
						turnLeftStacks = 0;
						turnRightStacks = 0;
					} else if (Input.GetKeyUp (KeyCode.F1)) {
						if (!GameStatus.isOnHelpMenu) {
							GameStatus.isOnHelpMenu = true;
						}
					}
					else if(Input.GetKeyUp(KeyCode.F2) || Input.GetKeyUp(KeyCode.M))
					{
						if (GameStatus.globalVolume > 0) {
							GameStatus.globalVolume = 0;
						}
						else{
							GameStatus.globalVolume = 1;
						}
					}
					else if (Input.GetKeyUp (KeyCode.Space) || Input.GetKeyUp (KeyCode.Return)) {
						if (ms1 == Movingstatus.notmoving) {
							switch (GameStatus.currentFaceDirection) {
							case GameStatus.faceDirection.east:
								if (MapBank.myMap.sceneList [GameStatus.currentSceneId].cellEvents [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol].cellEventList [0].eventNum >= 1) {
									MapBank.myMap.sceneList [GameStatus.currentSceneId].cellEvents [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol].cellEventList [0].doEvent(1);
								}
								break;
							case GameStatus.faceDirection.south:
								if (MapBank.myMap.sceneList [GameStatus.currentSceneId].cellEvents [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol].cellEventList [1].eventNum >= 1) {
									MapBank.myMap.sceneList [GameStatus.currentSceneId].cellEvents [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol].cellEventList [1].doEvent(1);
								}
								break;
							case GameStatus.faceDirection.west:
								if (MapBank.myMap.sceneList [GameStatus.currentSceneId].cellEvents [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol].cellEventList [2].eventNum >= 1) {
									MapBank.myMap.sceneList [GameStatus.currentSceneId].cellEvents [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol].cellEventList [2].doEvent(1);
								}
								break;
							case GameStatus.faceDirection.north:
								if (MapBank.myMap.sceneList [GameStatus.currentSceneId].cellEvents [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol].cellEventList [3].eventNum >= 1) {
									MapBank.myMap.sceneList [GameStatus.currentSceneId].cellEvents [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol].cellEventList [3].doEvent(1);
								}
								break;
							default:
								break;
							}
						}
					}
				}

				/************************移动转向动画代码主体************************************/
				if (ms1 == Movingstatus.notmoving) {
					if (turnLeftStacks > 0) {
						CD = 1f;
						turnLeftStacks--;
						ms1 = Movingstatus.turningleft;
					}
					if (turnRightStacks > 0) {
						CD = 1f;
						turnRightStacks--;
						ms1 = Movingstatus.turningright;
					}
					if (moveForwardStacks > 0) {
						switch (GameStatus.currentFaceDirection) {
						case GameStatus.faceDirection.north:
							// Row 0 is the northern edge and row 9 the southern; columns grow
							// eastward, matching the world formulas in which z falls as the row
							// rises and x rises with the column.
							if (GameStatus.currentCoordinateRow - 1 >= 0) {
								if (MapBank.myMap.sceneList [GameStatus.currentSceneId].hasRoom [GameStatus.currentCoordinateRow - 1, GameStatus.currentCoordinateCol]) {
									CD = 1f;
									ms1 = Movingstatus.movingforward;
									this.GetComponent<AudioSource>().Play();
								}
							}
							break;
						case GameStatus.faceDirection.east:
							if (GameStatus.currentCoordinateCol + 1 <= 9) {
								if (MapBank.myMap.sceneList [GameStatus.currentSceneId].hasRoom [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol + 1]) {
									CD = 1f;
									ms1 = Movingstatus.movingforward;
									this.GetComponent<AudioSource>().Play();
								}
							}
							break;
						case GameStatus.faceDirection.south:
							if (GameStatus.currentCoordinateRow + 1 <= 9) {
								if (MapBank.myMap.sceneList [GameStatus.currentSceneId].hasRoom [GameStatus.currentCoordinateRow + 1, GameStatus.currentCoordinateCol]) {
									CD = 1f;
									ms1 = Movingstatus.movingforward;
									this.GetComponent<AudioSource>().Play();
								}
							}
							break;
						case GameStatus.faceDirection.west:
							if (GameStatus.currentCoordinateCol - 1 >= 0) {
								if (MapBank.myMap.sceneList [GameStatus.currentSceneId].hasRoom [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol - 1]) {
									CD = 1f;
									ms1 = Movingstatus.movingforward;
									this.GetComponent<AudioSource>().Play();
								}
							}
							break;
						}
						moveForwardStacks--;
					}
				}
				// A turn pivots around the cell centre turnradius ahead: step forward onto the
				// centre, set the eased yaw, then step back along the new heading. (cos((CD − 1)π)
				// + 1) × 45 eases from 90 to 0 as CD goes from 1 to 0 (45 at CD 0.5). A left turn
				// adds this to the heading it ends on.
				if (ms1 == Movingstatus.turningleft) {
					CD -= Time.deltaTime;
					if (CD > 0) {
						gameObject.transform.Translate (Vector3.forward * turnradius);
						switch (GameStatus.currentFaceDirection) {
						case GameStatus.faceDirection.east:
							gameObject.transform.rotation = Quaternion.Euler (0, ((Mathf.Cos ((CD - 1) * 3.1416f) + 1) * 45), 0);
							break;
						case GameStatus.faceDirection.south:
							gameObject.transform.rotation = Quaternion.Euler (0, 90 + ((Mathf.Cos ((CD - 1) * 3.1416f) + 1) * 45), 0);
							break;
						case GameStatus.faceDirection.west:
							gameObject.transform.rotation = Quaternion.Euler (0, 180 + ((Mathf.Cos ((CD - 1) * 3.1416f) + 1) * 45), 0);
							break;
						case GameStatus.faceDirection.north:
							gameObject.transform.rotation = Quaternion.Euler (0, 270 + ((Mathf.Cos ((CD - 1) * 3.1416f) + 1) * 45), 0);
							break;
						}
						gameObject.transform.Translate (Vector3.back * turnradius);
					} else {
						switch (GameStatus.currentFaceDirection) {
						case GameStatus.faceDirection.east:
							gameObject.transform.rotation = Quaternion.Euler (0, 0, 0);
							GameStatus.currentFaceDirection = GameStatus.faceDirection.north;
							// Grid to world: x = (col − 3) × 19.2, y = (scene − 1) × −20, z = (7 −
							// row) × 19.2, then 4.8 back from the centre against the facing. For
							// example, row 2, column 5, scene 1 facing north gives (38.4, 0,
							// 91.2).
							gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f, (GameStatus.currentSceneId - 1) * -20, (7 - GameStatus.currentCoordinateRow) * 19.2f - 4.8f);
							break;
						case GameStatus.faceDirection.south:
							gameObject.transform.rotation = Quaternion.Euler (0, 90, 0);
							GameStatus.currentFaceDirection = GameStatus.faceDirection.east;
							gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f - 4.8f, (GameStatus.currentSceneId - 1) * -20, (7 - GameStatus.currentCoordinateRow) * 19.2f);
							break;
						case GameStatus.faceDirection.west:
							gameObject.transform.rotation = Quaternion.Euler (0, 180, 0);
							GameStatus.currentFaceDirection = GameStatus.faceDirection.south;
							gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f, (GameStatus.currentSceneId - 1) * -20, (7 - GameStatus.currentCoordinateRow) * 19.2f + 4.8f);
							break;
						case GameStatus.faceDirection.north:
							gameObject.transform.rotation = Quaternion.Euler (0, 270, 0);
							GameStatus.currentFaceDirection = GameStatus.faceDirection.west;
							gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f + 4.8f, (GameStatus.currentSceneId - 1) * -20, (7 - GameStatus.currentCoordinateRow) * 19.2f);
							break;
						}
						ms1 = Movingstatus.notmoving;
					}
					// Copied to GameStatus on every frame of the turn, including the final snapped
					// value.
					GameStatus.currentCameraRotation = gameObject.transform.rotation;
				} else if (ms1 == Movingstatus.turningright) {
					CD -= Time.deltaTime;
					if (CD > 0) {
						gameObject.transform.Translate (Vector3.forward * turnradius);
						switch (GameStatus.currentFaceDirection) {
						case GameStatus.faceDirection.east:
							gameObject.transform.rotation = Quaternion.Euler (0, 180 - ((Mathf.Cos ((CD - 1) * 3.1416f) + 1) * 45), 0);
							break;
						case GameStatus.faceDirection.south:
							gameObject.transform.rotation = Quaternion.Euler (0, 270 - ((Mathf.Cos ((CD - 1) * 3.1416f) + 1) * 45), 0);
							break;
						case GameStatus.faceDirection.west:
							gameObject.transform.rotation = Quaternion.Euler (0, 360 - ((Mathf.Cos ((CD - 1) * 3.1416f) + 1) * 45), 0);
							break;
						case GameStatus.faceDirection.north:
							gameObject.transform.rotation = Quaternion.Euler (0, 90 - ((Mathf.Cos ((CD - 1) * 3.1416f) + 1) * 45), 0);
							break;
						}
						gameObject.transform.Translate (Vector3.back * turnradius);
					} else {
						switch (GameStatus.currentFaceDirection) {
						case GameStatus.faceDirection.north:
							gameObject.transform.rotation = Quaternion.Euler (0, 90, 0);
							GameStatus.currentFaceDirection = GameStatus.faceDirection.east;
							gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f - 4.8f, (GameStatus.currentSceneId - 1) * -20, (7 - GameStatus.currentCoordinateRow) * 19.2f);
							break;
						case GameStatus.faceDirection.east:
							gameObject.transform.rotation = Quaternion.Euler (0, 180, 0);
							GameStatus.currentFaceDirection = GameStatus.faceDirection.south;
							gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f, (GameStatus.currentSceneId - 1) * -20, (7 - GameStatus.currentCoordinateRow) * 19.2f + 4.8f);
							break;
						case GameStatus.faceDirection.south:
							gameObject.transform.rotation = Quaternion.Euler (0, 270, 0);
							GameStatus.currentFaceDirection = GameStatus.faceDirection.west;
							gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f + 4.8f, (GameStatus.currentSceneId - 1) * -20, (7 - GameStatus.currentCoordinateRow) * 19.2f);
							break;
						case GameStatus.faceDirection.west:
							gameObject.transform.rotation = Quaternion.Euler (0, 0, 0);
							GameStatus.currentFaceDirection = GameStatus.faceDirection.north;
							gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f, (GameStatus.currentSceneId - 1) * -20, (7 - GameStatus.currentCoordinateRow) * 19.2f - 4.8f);
							break;
						}
						ms1 = Movingstatus.notmoving;
					}
					GameStatus.currentCameraRotation = gameObject.transform.rotation;
				}
				// A step slides 19.2 units in one second as (1 − CD) × 19.2, with a vertical bob
				// of cos(2πCD) × 0.2 − 0.2 that is 0 at both ends and −0.4 halfway. The grid
				// coordinate changes only when the step finishes.
				if (ms1 == Movingstatus.movingforward) {
					CD -= Time.deltaTime;
					if (CD > 0) {
						switch (GameStatus.currentFaceDirection) {
						case GameStatus.faceDirection.north:
							gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f, (GameStatus.currentSceneId - 1) * -20+Mathf.Cos(CD*6.28f)*0.2f-0.2f, (7 - GameStatus.currentCoordinateRow) * 19.2f - 4.8f + (1 - CD) * 19.2f);
							break;
						case GameStatus.faceDirection.east:
							gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f - 4.8f + (1 - CD) * 19.2f, (GameStatus.currentSceneId - 1) * -20+Mathf.Cos(CD*6.28f)*0.2f-0.2f, (7 - GameStatus.currentCoordinateRow) * 19.2f);
							break;
						case GameStatus.faceDirection.south:
							gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f, (GameStatus.currentSceneId - 1) * -20+Mathf.Cos(CD*6.28f)*0.2f-0.2f, (7 - GameStatus.currentCoordinateRow) * 19.2f + 4.8f - (1 - CD) * 19.2f);
							break;
						case GameStatus.faceDirection.west:
							gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f + 4.8f - (1 - CD) * 19.2f, (GameStatus.currentSceneId - 1) * -20+Mathf.Cos(CD*6.28f)*0.2f-0.2f, (7 - GameStatus.currentCoordinateRow) * 19.2f);
							break;
						}
					} else {
						
						// Commit the step: change the row or column first, then snap to the new
						// cell's exact position using the same formulas.
						switch (GameStatus.currentFaceDirection) {
						case GameStatus.faceDirection.north:
							GameStatus.currentCoordinateRow--;
							gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f, (GameStatus.currentSceneId - 1) * -20, (7 - GameStatus.currentCoordinateRow) * 19.2f - 4.8f);
							break;
						case GameStatus.faceDirection.east:
							GameStatus.currentCoordinateCol++;
							gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f - 4.8f, (GameStatus.currentSceneId - 1) * -20, (7 - GameStatus.currentCoordinateRow) * 19.2f);
							break;
						case GameStatus.faceDirection.south:
							GameStatus.currentCoordinateRow++;
							gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f, (GameStatus.currentSceneId - 1) * -20, (7 - GameStatus.currentCoordinateRow) * 19.2f + 4.8f);
							break;
						case GameStatus.faceDirection.west:
							GameStatus.currentCoordinateCol--;
							gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f + 4.8f, (GameStatus.currentSceneId - 1) * -20, (7 - GameStatus.currentCoordinateRow) * 19.2f);
							break;
						}

						// Each completed step restores 1 MP, capped at playerMPMAX, and keeps the
						// old value for the bar animation.
						GameStatus.previousMP = GameStatus.playerMP;
						GameStatus.playerMP++;
						if(GameStatus.playerMP>GameStatus.playerMPMAX){
							GameStatus.playerMP = GameStatus.playerMPMAX;
						}
						GameStatus.mpBarChangeStart = true;

						ms1 = Movingstatus.notmoving;
						// On the new cell, function 4 with a living enemy (coef is a 1-based enemy
						// index) or function 2 still marked present clears the queued input, so
						// the player stops there; the function then runs. A cell without a
						// function only saves the game.
						if (MapBank.myMap.sceneList [GameStatus.currentSceneId].cellFunctionId [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol] > 0) {
							if (MapBank.myMap.sceneList [GameStatus.currentSceneId].cellFunctionId [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol] == 4) {
								if (GameStatus.enemyExist [MapBank.myMap.sceneList [GameStatus.currentSceneId].cellCoef [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol] - 1]) {
									moveForwardStacks = 0;
									turnLeftStacks = 0;
									turnRightStacks = 0;
								}
							}
							if (MapBank.myMap.sceneList [GameStatus.currentSceneId].cellFunctionId [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol] == 2) {
								if (MapBank.myMap.sceneList [GameStatus.currentSceneId].cellFunctionExist [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol]) {
									moveForwardStacks = 0;
									turnLeftStacks = 0;
									turnRightStacks = 0;
								}
							}
							ScriptAction.doScriptAction (MapBank.myMap.sceneList [GameStatus.currentSceneId].cellFunctionId [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol],
								MapBank.myMap.sceneList [GameStatus.currentSceneId].cellCoef [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol]);
						} else {
							ScriptAction.saveGame ();
						}
					}
				}
				break;
			}

		}

	}
	/// <summary>
	/// Applies view changes outside the state switch: the delayed camera placement after a load,
	/// and the one-shot enemy-hiding mask.
	/// </summary>
	private void displayUpdate(){
		if (isLoadingGame) {
			if (CD_loadgame <= 0) {
				// After the one-second load delay, show the scene's layers and snap to the loaded
				// cell and facing with the same grid formulas used while walking.
				this.GetComponent<Camera> ().cullingMask = 1 << 5 | 1 << 8 | 1 << (9 + GameStatus.currentSceneId);
				switch (GameStatus.currentFaceDirection)
				{
				case GameStatus.faceDirection.north:
					gameObject.transform.rotation = Quaternion.Euler (0, 0, 0);
					gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f, (GameStatus.currentSceneId - 1) * -20, (7 - GameStatus.currentCoordinateRow) * 19.2f - 4.8f);
					break;
				case GameStatus.faceDirection.east:
					gameObject.transform.rotation = Quaternion.Euler (0, 90, 0);
					gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f - 4.8f, (GameStatus.currentSceneId - 1) * -20, (7 - GameStatus.currentCoordinateRow) * 19.2f);
					break;
				case GameStatus.faceDirection.south:
					gameObject.transform.rotation = Quaternion.Euler (0, 180, 0);
					gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f, (GameStatus.currentSceneId - 1) * -20, (7 - GameStatus.currentCoordinateRow) * 19.2f + 4.8f);
					break;
				case GameStatus.faceDirection.west:
					gameObject.transform.rotation = Quaternion.Euler (0, 270, 0);
					gameObject.transform.position = new Vector3 ((GameStatus.currentCoordinateCol - 3) * 19.2f + 4.8f, (GameStatus.currentSceneId - 1) * -20, (7 - GameStatus.currentCoordinateRow) * 19.2f);
					break;
				}
				isLoadingGame = false;
			}
		}
		// One-shot request: drop the scene-specific layer, keep layers 5 and 8, and clear the flag
		// so the change applies once.
		if (GameStatus.isHidingEnemyResetting) {
			this.GetComponent<Camera> ().cullingMask = 1 << 5 | 1 << 8;
			GameStatus.isHidingEnemyResetting = false;
		}
	}
	/// <summary>
	/// Pause menu hit test. Both boxes span 25.9%–73.6% across: the upper one (40.9%–52.5% up)
	/// quits and the lower one (25.5%–37.8%) restarts at story 1. Any other release toggles the
	/// flag, which closes the menu.
	/// </summary>
	private void checkPauseMenuClick(float x,float y){
		if (y / Screen.height > 0.409f && y / Screen.height < 0.525f && x / Screen.width > 0.259f && x / Screen.width < 0.736f) {
			Application.Quit ();
		} else if(y / Screen.height > 0.255f && y / Screen.height < 0.378f && x / Screen.width > 0.259f && x / Screen.width < 0.736f){
			ScriptAction.resetGame ();
			ScriptAction.playStory (1);
		} else {
			GameStatus.isOnPauseMenu = !GameStatus.isOnPauseMenu;
		}
	}
	/// <summary>
	/// Three stacked link boxes, each opening an external page; a release anywhere else closes
	/// help.
	/// </summary>
	private void checkHelpMenuClick(float x,float y){
		if (y / Screen.height > 0.328f && y / Screen.height < 0.396f && x / Screen.width > 0.405f && x / Screen.width < 0.586f) {
			Application.OpenURL ("https://chat.example/group");
		}
		else if(y / Screen.height > 0.254f && y / Screen.height < 0.327f && x / Screen.width > 0.384f && x / Screen.width < 0.635f){
			Application.OpenURL ("https://social.example/studio");
		}
		else if(y / Screen.height > 0.180f && y / Screen.height < 0.253f && x / Screen.width > 0.233f && x / Screen.width < 0.711f){
			Application.OpenURL ("https://store.example/developer");
		}
		else {
			GameStatus.isOnHelpMenu = false;
		}
	}
	/// <summary>
	/// Two title buttons. The left one (33.9%–43% across) loads the save and starts the one-second
	/// placement delay, and the right one opens author info. A release elsewhere does nothing.
	/// </summary>
	private void checkTitleClick(float x,float y){
		if (y / Screen.height > 0.130f && y / Screen.height < 0.339f && x / Screen.width > 0.339f && x / Screen.width < 0.430f) {
			ScriptAction.loadGame ();
			isLoadingGame = true;
			CD_loadgame = 1f;
		} else if (y / Screen.height > 0.137f && y / Screen.height < 0.344f && x / Screen.width > 0.568f && x / Screen.width < 0.670f) {
			GameStatus.currentSceneState = GameStatus.sceneState.authorinfo;
		}
	}
	/// <summary>
	/// Three link areas near the bottom of the author screen; a release anywhere else returns to
	/// the title.
	/// </summary>
	private void checkAuthorInfoClick(float x,float y){
		if (y / Screen.height > 0.136f && y / Screen.height < 0.210f && x / Screen.width > 0.274f && x / Screen.width < 0.678f) {
			Application.OpenURL ("https://chat.example/group");
		}
		else if(y / Screen.height > 0.047f && y / Screen.height < 0.127f && x / Screen.width > 0.259f && x / Screen.width < 0.478f){
			Application.OpenURL ("https://social.example/studio");
		}
		else if(y / Screen.height > 0.058f && y / Screen.height < 0.119f && x / Screen.width > 0.698f && x / Screen.width < 0.891f){
			Application.OpenURL ("https://store.example/developer");
		}
		else {
			GameStatus.currentSceneState = GameStatus.sceneState.title;
		}
	}
	/// <summary>
	/// Advances the story one page, unless a start, page-change or end animation is already
	/// running. Past the last page it either jumps to another scene through script action 1, or
	/// marks a cell story as used and starts the one-second delay that the showstory case counts
	/// down.
	/// </summary>
	private void turnPage(){
		if (!GameStatus.storyStart && !GameStatus.storyPageChanged && !GameStatus.storyEnd) {
			if(GameStatus.currentStoryPage<MapBank.myMap.storyList[GameStatus.currentStoryId-1].pages){
				GameStatus.storyPageChanged=true;
				GameStatus.currentStoryPage++;
			}
			else{
				GameStatus.storyEnd=true;
				if(MapBank.myMap.storyList[GameStatus.currentStoryId-1].willJumpAfterStory){
					ScriptAction.doScriptAction(1,MapBank.myMap.storyList[GameStatus.currentStoryId-1].jumpSceneId);
				}
				else{
					if(MapBank.myMap.storyList[GameStatus.currentStoryId-1].isCellStory){
						// Clearing cellFunctionExist stops the function-2 arrival check from
						// halting the player on this cell again.
						MapBank.myMap.sceneList[GameStatus.currentSceneId].cellFunctionExist[GameStatus.currentCoordinateRow,GameStatus.currentCoordinateCol]=false;
					}
					CD_storytowalk = 1f;
					isInCDStoryToWalk = true;
				}
			}
		}
	}
	/// <summary>
	/// Both layouts share one row, 27.9%–43.5% up. Once an ad has been watched, a single button
	/// continues; otherwise the left button continues and the right one requests an ad.
	/// </summary>
	private void checkGameOverClick(float x,float y){
		if (GameStatus.haveWatchedAD) {
			if (y / Screen.height > 0.279f && y / Screen.height < 0.435f && x / Screen.width > 0.360f && x / Screen.width < 0.480f) {
				ScriptAction.doScriptAction (6, GameStatus.currentSceneId);
			}
		}
		else{
			if (y / Screen.height > 0.279f && y / Screen.height < 0.435f && x / Screen.width > 0.129f && x / Screen.width < 0.428f) {
				ScriptAction.doScriptAction (6, GameStatus.currentSceneId);
			}
			if (y / Screen.height > 0.279f && y / Screen.height < 0.435f && x / Screen.width > 0.474f && x / Screen.width < 0.855f) {
				playAnAdvertisement();
			}
		}
	}
	/// <summary>
	/// Plays an ad only if the SDK last reported one as playable; otherwise it sets
	/// isLackingAdvertisement.
	/// </summary>
	private void playAnAdvertisement(){
		if (GameStatus.hasAdvertisement) {
			Vungle.playAdWithOptions (new Dictionary<string, object> ());
		} else {
			GameStatus.isLackingAdvertisement = true;
		}
	}
	/// <summary>
	/// Top bar, 83.5%–98.8% up, reading right to left: pause (88.9%–98.2% across), volume toggle
	/// (79.1%–88.4%), help (69.5%–78.6%). The small gaps between the boxes do nothing.
	/// </summary>
	private void checkSystemBtns(float x,float y){
		if (y / Screen.height > 0.835f && y / Screen.height < 0.988f) {
			if (x / Screen.width > 0.791f && x / Screen.width < 0.884f) {
				if (GameStatus.globalVolume > 0) {
					GameStatus.globalVolume = 0;
				} else {
					GameStatus.globalVolume = 1;
				}
			} else if (x / Screen.width > 0.889f && x / Screen.width < 0.982f) {
				GameStatus.isOnPauseMenu = true;
			} else if (x / Screen.width > 0.695f && x / Screen.width < 0.786f) {
				GameStatus.isOnHelpMenu = true;
			}
		}
	}
	/// <summary>
	/// Four equal buttons across the bottom band, 3%–30% up, separated by 1% gaps. The first three
	/// set the choice and resolve a round; the fourth spends 6 MP on script action 5, or flags the
	/// shortage.
	/// </summary>
	private void checkFightBtns(float x,float y){
		if (y / Screen.height > 0.030f && y / Screen.height < 0.300f) {
			if (x / Screen.width > 0.000f && x / Screen.width < 0.245f) {
				GameStatus.playerChoice = 1;
				ScriptAction.checkFightRound();
			} else if (x / Screen.width > 0.255f && x / Screen.width < 0.495f) {
				GameStatus.playerChoice = 2;
				ScriptAction.checkFightRound();
			} else if (x / Screen.width > 0.505f && x / Screen.width < 0.745f) {
				GameStatus.playerChoice = 3;
				ScriptAction.checkFightRound();
			} else if (x / Screen.width > 0.755f && x / Screen.width < 0.995f) {
				if (GameStatus.playerMP >= 6) {
					GameStatus.previousMP = GameStatus.playerMP;
					GameStatus.playerMP = GameStatus.playerMP - 6;
					GameStatus.mpBarChangeStart = true;
					ScriptAction.doScriptAction (5, 0);
					this.GetComponent<Camera> ().cullingMask = 1 << 5 | 1 << 9 | 1 << (9 + GameStatus.currentSceneId);
				} else {
					GameStatus.isLackingMP = true;
				}
			}
		}
	}
	/// <summary>
	/// Handles a short click in the walk state. The cell's click test runs first, but the top
	/// system bar takes precedence. An event hit acts only while standing still. Otherwise the left
	/// 15% queues a left turn, the right 15% a right turn, and the rest a step.
	/// </summary>
	private void checkWalkClick(float x,float y){
		currentCellEventId = MapBank.myMap.sceneList [GameStatus.currentSceneId].cellEvents [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol].checkClick (new Vector2 (x, y));

		if (y / Screen.height > 0.835f && y / Screen.height < 0.988f) {
			checkSystemBtns (x, y);
		} else if (currentCellEventId > 0 && ms1 == Movingstatus.notmoving) {
			// Uses the same facing-to-list mapping as the Space/Return interaction, passing the
			// clicked event id.
			switch (GameStatus.currentFaceDirection) {
			case GameStatus.faceDirection.east:
				MapBank.myMap.sceneList [GameStatus.currentSceneId].cellEvents [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol].cellEventList [0].doEvent (currentCellEventId);
				break;
			case GameStatus.faceDirection.south:
				MapBank.myMap.sceneList [GameStatus.currentSceneId].cellEvents [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol].cellEventList [1].doEvent (currentCellEventId);
				break;
			case GameStatus.faceDirection.west:
				MapBank.myMap.sceneList [GameStatus.currentSceneId].cellEvents [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol].cellEventList [2].doEvent (currentCellEventId);
				break;
			case GameStatus.faceDirection.north:
				MapBank.myMap.sceneList [GameStatus.currentSceneId].cellEvents [GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol].cellEventList [3].doEvent (currentCellEventId);
				break;
			default:
				break;
			}
		}
		else if (x / Screen.width < 0.150f) {
			moveForwardStacks = 0;
			turnLeftStacks++;
			if (turnLeftStacks > 1) {
				turnLeftStacks = 1;
			}
			turnRightStacks = 0;
		} else if (x / Screen.width > 0.850f) {
			moveForwardStacks = 0;
			turnLeftStacks = 0;
			turnRightStacks++;
			if (turnRightStacks > 1) {
				turnRightStacks = 1;
			}
		} else {
			moveForwardStacks++;
			turnLeftStacks = 0;
			turnRightStacks = 0;
		}
	}
	/// <summary>
	/// Registers the ad SDK callbacks. Most of them only store status text in GameStatus's temp
	/// strings. The finished handler moves to afteradvertisement only for a completed view, and the
	/// playable handler keeps hasAdvertisement in step with the SDK.
	/// </summary>
	private void initializeEventHandlers () {
		GameStatus.tempstr5 = "loading adv...";
		// Event for when ad unit starts
		Vungle.onAdStartedEvent += () => {
			GameStatus.tempstr1 = "Ad event is starting!  Pause your game  animation or sound here.";
		};

		// Event for when ad unit is closed
		Vungle.onAdFinishedEvent += (args) => {
			GameStatus.tempstr2 = "Ad finished - watched time:"+args.TimeWatched+", total duration:"+args.TotalDuration +", was call to action clicked:"+args.WasCallToActionClicked +", is completed view:" + args.IsCompletedView;
			// Skipped or partial views leave the scene state unchanged.
			if (args.IsCompletedView) {
				GameStatus.currentSceneState = GameStatus.sceneState.afteradvertisement;
			}
		};

		// Event for when Vungle is ready to play an ad
		Vungle.adPlayableEvent += (adPlayable) => {
			GameStatus.tempstr3 = "Ad's playable state has been changed! Now: "+adPlayable;
			if (adPlayable) {
				GameStatus.hasAdvertisement = true;
			} else {
				GameStatus.hasAdvertisement = false;
			}
		};

		// Event for when logs are printed in Vungle
		Vungle.onLogEvent += (log) =>{
			GameStatus.tempstr4 = "Log: " + log;
		};
	}
}
