/*
 * Keeps the player's saved data and the current level's progress in a scene-persistent singleton.
 * Start loads the save file, or writes one from the inspector values, then clears the current
 * level's objective progress. Gameplay code reports actions to CheckObjective, which updates
 * counters and coins, refreshes UIManager and saves. On the last objective it also awards stars
 * and shows the level clear screen.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {

    public int currentLevelNo;
    /// <summary>
    /// Holds coins earned in the current level only. SetStars uses it, and ResetData clears it.
    /// </summary>
    public float currentLevelCoins;
    public PlayerData playerData;

    /// <summary>
    /// Counts the objectives finished in the current level. Reaching the level's objective count
    /// triggers level clear.
    /// </summary>
    private int m_NoOfObjectiveFinished;

    #region singleton
    private static PlayerManager _instance;

    public static PlayerManager Instance {
        get {
            if(_instance == null) {
                _instance = GameObject.FindObjectOfType<PlayerManager>();
            }
            return _instance;
        }
    }

    private void Awake() {
        if (!_instance) {
            _instance = this;
        }
        else {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
    #endregion

    private void Start() {
        // Loading comes first so that the reset applies to the level data read from disk.
        LoadData();
        ResetData();
    }

    private void LoadData() {

        // With no file, the current inspector values are written so that later loads find one.
        if (DataSerialization.IsFileExists(playerData.FileName)) {
            playerData = DataSerialization.Load<PlayerData>(playerData.FileName);
        }
        else {
            SaveData();
        }
    }

    public void SaveData() {
        DataSerialization.Save(playerData.FileName, playerData);
    }

    private void DeleteData() {
        // Overwrites the file with a serialized empty string instead of removing it; DeleteFile is
        // the method that removes it.
        DataSerialization.Save(playerData.FileName, string.Empty);
    }

    private void DeleteFile() {
        DataSerialization.Delete(playerData.FileName);
    }

    private void OnApplicationQuit() {
    }

    public void CheckObjective(ObjectiveType currentObjective) {
        for (int i = 0; i < CurrentLevel.objective.Length; i++) {
            // Each matching, unfinished objective advances once per call. Two objectives of the
            // same type in one level would both advance.
            if (currentObjective == CurrentLevel.objective[i].type && CurrentLevel.objective[i].isObjectiveFinished == false) {
                CurrentLevel.objective[i].currentCount++;
                // Coins are added to both the saved total and this level's total, and they are
                // paid for each action, not once per finished objective.
                playerData.coins += CurrentLevel.objective[i].coins;
                Instance.currentLevelCoins += CurrentLevel.objective[i].coins;

                UIManager.Instance.UpdateCoin(playerData.coins);
                UIManager.Instance.UpdateObjective(i);
                UIManager.Instance.EnableObjectiveCompletePopUp(GetObjectiveMessage(currentObjective), CurrentLevel.objective[i].coins);

                // For example, a count of 3 finishes on the third matching call. Later calls skip
                // the objective because isObjectiveFinished is set.
                if (CurrentLevel.objective[i].currentCount >= CurrentLevel.objective[i].count) {
                    CurrentLevel.objective[i].isObjectiveFinished = true;
                    m_NoOfObjectiveFinished++;
                    AMenu.mInstance.showRateCenter (5);
                    // Level clear fires only when every objective has finished since the last
                    // ResetData, which Start calls.
                    if (m_NoOfObjectiveFinished == CurrentLevel.objective.Length) {
                        SetStars();
                        UIManager.Instance.ToggleScreen(ScreenType.LevelClear, true, 1.5f);
                    }
                }
                // Saves after every matching action, so coins and counts persist even if the level
                // is left early.
                SaveData();
            }
        }
    }

    private void SetStars() {

        // Thresholds are checked from the highest down. With starCoins {100, 200, 300}, 250 coins
        // give 2 stars. Below starCoins[0], starsEarned keeps its old value.
        if (Instance.currentLevelCoins >= Instance.playerData.level[Instance.currentLevelNo - 1].starCoins[2]) {
            Instance.playerData.level[Instance.currentLevelNo - 1].starsEarned = 3;
        }
        else if (Instance.currentLevelCoins >= Instance.playerData.level[Instance.currentLevelNo - 1].starCoins[1]) {
            Instance.playerData.level[Instance.currentLevelNo - 1].starsEarned = 2;
        }
        else if (Instance.currentLevelCoins >= Instance.playerData.level[Instance.currentLevelNo - 1].starCoins[0]) {
            Instance.playerData.level[Instance.currentLevelNo - 1].starsEarned = 1;
        }
        Instance.SaveData();
    }

    private string GetObjectiveMessage(ObjectiveType currentObjective) {
       
        // Returns a fixed popup message for each objective type, and an empty string for types not
        // listed.
        switch (currentObjective) {
            case ObjectiveType.JumpOnTrampoline:
                return "我 能 飞 翔 ……";

            case ObjectiveType.MessFood:
                return "食 物 很 糟 糕";

            case ObjectiveType.PushBalls:
                return "球 来 了";

            case ObjectiveType.ScratchBalloon:
                return "我 的 指 甲 很 锋 利";

            case ObjectiveType.SlideIntoPool:
                return "洗 澡. .跳 进 游 泳 池 里。";

            case ObjectiveType.RideOnCarousel:
                return "我 爱 骑… ";

            case ObjectiveType.WithdrawCash:
                return "我 是 里 奇·里 奇";

            case ObjectiveType.DestroyBillboards:
                return "砰... 砰... 砰...";

            case ObjectiveType.CatchMice:
                return "我 讨 厌 老 鼠..";

            case ObjectiveType.FindCatFood:
                return "好 吃..";

            case ObjectiveType.DisturbCashier:
                return "哈 哈 哈..";

            case ObjectiveType.DestroyMilkBottles:
                return "我 的 最 爱";

            case ObjectiveType.ScratchCarpet:
                return "我 爱 抓";

            case ObjectiveType.DestroyVases:
                return "有 人 会 生 气 ……";

            case ObjectiveType.DestroyPlants:
                return "1、2、3植物消失了. .";

            case ObjectiveType.DisturbPeople:
                return "我喜欢吸引别人的注意……";

            case ObjectiveType.DestroyTV:
                return "40英寸的电视吗?不见了……";

            default:
                return string.Empty;
        }
    }

    public void ResetData() {
        // Only the current level's objectives are cleared, and the change is written only by the
        // next SaveData.
        for (int i = 0; i < CurrentLevel.objective.Length; i++) {
            CurrentLevel.objective[i].currentCount = 0;
            CurrentLevel.objective[i].isObjectiveFinished = false;
        }
        currentLevelCoins = 0;
        m_NoOfObjectiveFinished = 0;
    }

    public string GetObjectiveName(ObjectiveType objectiveType) {

        // Gives the label shown in the objective list, or an empty string for types not listed.
        switch (objectiveType) {
            case ObjectiveType.JumpOnTrampoline:
                return "跳 蹦 床";

            case ObjectiveType.MessFood:
                return "弄 脏 食 物";

            case ObjectiveType.PushBalls:
                return "推 动 球";

            case ObjectiveType.ScratchBalloon:
                return "抓 气 球";

            case ObjectiveType.SlideIntoPool:
                return "滑 入 池";

            case ObjectiveType.RideOnCarousel:
                return "骑 旋 转 木 马";

            case ObjectiveType.WithdrawCash:
                return "取 钱";

            case ObjectiveType.DestroyBillboards:
                return "摧 毁 的 广 告 牌";

            case ObjectiveType.CatchMice:
                return "抓 住 老 鼠";

            case ObjectiveType.FindCatFood:
                return "发 现 猫 粮";

            case ObjectiveType.DisturbCashier:
                return "打 扰 收 银 员";

            case ObjectiveType.DestroyMilkBottles:
                return "破 坏 牛 奶 瓶";

            case ObjectiveType.ScratchCarpet:
                return "抓 破 地 毯";

            case ObjectiveType.DestroyVases:
                return "摧 毁 花 瓶";

            case ObjectiveType.DestroyPlants:
                return "破 坏 植 物";

            case ObjectiveType.DisturbPeople:
                return "打 扰 人";

            case ObjectiveType.DestroyTV:
                return "摧 毁 电 视";

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Reads the entry for the 1-based currentLevelNo. A value of 0, or one past the array length,
    /// throws IndexOutOfRangeException.
    /// </summary>
    public Level CurrentLevel {
        get {
            return playerData.level[currentLevelNo - 1];
        }
    }
}
