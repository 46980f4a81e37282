/*
 * Holds game-wide state as static fields that the MonoBehaviours poll every frame instead of
 * calling each other. Many bool fields work as one-shot triggers. One component sets the flag, and
 * the reacting component clears it after starting its animation; MPLack clears isLackingMP and
 * MaskManager clears the final-boss mask flags. currentSceneState is the main switch: most Update
 * methods branch on it.
 */
using UnityEngine;

public class GameStatus
{
    /// <summary>
    /// The values that currentSceneState can take, which decide which UI the components show or
    /// hide.
    /// </summary>
    public enum sceneState
    {
        adjusting,
        title,
        authorinfo,
        logo,
        preprefight,
        prefight,
        walk,
        scenejump,
        showstory,
        fight,
        fightround,
        readmind,
        pregameover,
        gameover,
        reviveatonce,
        inadvertisement,
        afteradvertisement
    }

    public enum faceDirection
    {
        east,
        south,
        west,
        north
    }

    public static bool isInWindows = true;
    //适配国内渠道延迟包，防止强制更新
    public static int currentBundleVersion = 5;
    public static int playerHP = 3;
    public static int playerHPMAX = 3;
    public static int playerMP = 18;
    public static int playerMPMAX = 18;
    public static int previousMP = 18;
    /// <summary>
    /// One flag per enemy slot, 15 in all, matching RPSConst.enemyNum.
    /// </summary>
    public static bool[] enemyExist = new bool[15];
    
    public static int enemyHP = 0;
    /// <summary>
    /// Computed once, when the class is first used. Unity's float Random.Range includes both ends,
    /// so CeilToInt gives 1, 2 or 3, and 0 only when the draw is exactly 0.
    /// </summary>
    public static int enemyChoice = Mathf.CeilToInt(Random.Range(0F, 3F));
    public static int enemyPreviousChoice = 0;
    public static int playerChoice = 0;
    public static int previousResult = 0;

    public static int randomMindId = 0;
    public static int mindElementId = 0;

    /*开关界面*/
    public static bool isOnPauseMenu = false;
    public static bool isOnHelpMenu = false;
    /*地图相关*/
    public static sceneState currentSceneState = sceneState.adjusting;
    public static faceDirection currentFaceDirection = faceDirection.north;
    /// <summary>
    /// Euler(0, 0, 0) is the identity rotation.
    /// </summary>
    public static Quaternion currentCameraRotation = Quaternion.Euler(0, 0, 0);
    public static int currentSceneId = 0;
    /// <summary>
    /// Starting cell of the player on the 10 by 10 scene grid defined in MapScene.
    /// </summary>
    public static int currentCoordinateRow = 7;
    public static int currentCoordinateCol = 3;
    /// <summary>
    /// Used as a 1-based stage number: MaskTransing reads stageList[currentFightStageId - 1], and
    /// treats stage 15 differently.
    /// </summary>
    public static int currentFightStageId = 0;
    public static int sceneJumpId = 0;
    /*Sprite动作相关*/
    public static bool blackInLocked = false;
    public static bool superBlackInLocked = false;
    public static bool hideDamageStart = false;
    public static bool showRoundResultLocked = false;
    public static bool readMindStart = false;
    public static bool readMindEnd = false;
    public static bool storyStart = false;
    public static bool storyEnd = false;
    public static int currentStoryId = 0;
    public static int currentStoryPage = 0;
    public static bool storyPageChanged = false;
    public static bool enemyTransparentStart = false;
    public static int deleteEnemyBodyFlag = 0;
    public static bool enemyGetDamageFlag = false;//用于敌方准备入场的闪烁动作
    public static bool playerGetDamageFlag = false;//用于友方身体准备入场的闪烁动作
    public static bool hasReadMindInThisRound = false;//本回合是否已读心，用于动效
    public static bool gameOverStart = false;//游戏是否刚刚结束
    public static bool haveWatchedAD = false;//是否已看过广告
    public static bool airwallHideStart = false;//用于开启airwall隐藏动画的开关
    public static bool airwallHasHidden = false;//airwall已隐藏，用于处理airwall
    public static bool airwallResetStart = false;//用于重置airwall的UI
    public static bool gameAtBeginning = false;//是否游戏刚刚开始
    public static bool isLoadingEnemySprite = false;//敌人隐身UI是否还未加载完，防止出现被隐藏UI不恢复的bug
    public static bool isHidingEnemyResetting = false;//本轮开始时，敌人的隐身态是否还在perspective>=2之前就完成设置了
    public static bool signalFallStart = false;//用于开启信号塔降落动画的开关
    public static bool signalHasFallen = false;//信号塔已降落，用于读心玩法
    public static bool signalResetStart = false;//用于重置信号塔为可见状态
    public static bool finalBossMaskFallStart = false;//用于开启最终boss面具降落动画的开关
    public static bool finalBossMaskResetStart = false;//用于重置面具的UI
    public static bool isLackingMP = false;//用于调用缺少Move Point动画的开关
    public static bool isLackingAdvertisement = false;//用于调用缺少游戏币动画的开关
    public static bool hasAdvertisement = false;//用于告诉ClickController是否成功播放了广告
    public static bool mpBarChangeStart = false;//用于开启MPBar值变化动画
    public static bool storyPicResetStart = false;
    /***音源相关***/
    public static bool[] musicPlay = new bool[7];
    public static bool[] musicStop = new bool[7];
    public static bool[] musicPause = new bool[7];
    public static bool[] musicUnPause = new bool[7];
    public static bool musicVolumeChanged = false;
    public static float[] musicVolume = new float[7];
    public static bool musicStatusChanged = false;
    public static int currentBGMId = 0;
    /// <summary>
    /// One trigger flag for each of five sound effects.
    /// </summary>
    public static bool[] soundPlayStart = new bool[5];
    public static float globalVolume = 1;//全局音量
    public static float temp1 = 0;
    public static float temp2 = 0;
    public static float temp3 = 0;
    public static float temp4 = 0;
    public static string tempstr1 = string.Empty;
    public static string tempstr2 = string.Empty;
    public static string tempstr3 = string.Empty;
    public static string tempstr4 = string.Empty;
    public static string tempstr5 = string.Empty;
    public static int tempint1 = 0;
    public static int tempint2 = 0;
    public static int tempint3 = 0;
    public static int tempint4 = 0;
}
