/*
 * Runs the in-level HUD. In adventure mode, Start shows the saved coin total and the current
 * level's objective rows; in other modes it shows the level coin count. PlayerManager calls the
 * update and popup methods as objectives progress. Screen toggle requests handled by UIManagerBase
 * end here, where only the level clear screen reacts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DogSimulator;

public class UIManager : UIManagerBase {

    [Header("Screens")]
    public InputScreen inputScreen;
    [SerializeField] private LevelClearScreen m_LevelClearScreen;


    [Header("Coin UI")]
    [SerializeField] private Text m_CoinValue;


    [Header("Objective UI")]
    [SerializeField] private Text m_ObjectiveCompleteText;
    [SerializeField] private Text m_ObjectiveCoinEarnedText;
    [SerializeField] private GameObject[] m_ObjectivesGameObj;
    [SerializeField] private Text[] m_ObjectiveText;
    [SerializeField] private Text[] m_ObjectiveCoinText;

    #region singleton
    private static UIManager m_Instance;

    public static UIManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameObject.FindObjectOfType<UIManager>();
            }
            return m_Instance;
        }
    }
    #endregion

    private void Start()
    {
        if (GameManager.Instance.GameMode == GameMode.AdventureMode)
        {
            UpdateCoin(PlayerManager.Instance.playerData.coins);
            SetObjectiveUI();
        }
        else
        {
            UpdateCurrentLevelCoin();
        }
    }

    private void SetObjectiveUI()
    {
        // Row i of each UI array belongs to objective i, so every array needs at least as many
        // entries as the level has objectives.
        for (int i = 0; i < PlayerManager.Instance.CurrentLevel.objective.Length; i++)
        {
            m_ObjectiveText[i].text = PlayerManager.Instance.GetObjectiveName(PlayerManager.Instance.CurrentLevel.objective[i].type);
            // Progress is shown as current / count, for example "2 / 5".
            m_ObjectiveCoinText[i].text = PlayerManager.Instance.CurrentLevel.objective[i].currentCount + " / " + PlayerManager.Instance.CurrentLevel.objective[i].count;
            m_ObjectivesGameObj[i].SetActive(true);
        }
    }

    protected override IEnumerator WaitAndToggleScreen(ScreenType screenType, bool toggle, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        switch (screenType)
        {
            case ScreenType.LevelClear:
                m_LevelClearScreen.gameObject.SetActive(toggle);
                break;

            // LevelFail and all other screen types do nothing after the wait.
            case ScreenType.LevelFail:
                break;

            default:
                break;
        }
    }

    public void EnableObjectiveCompletePopUp(string objectiveText, float point)
    {
        // A reward of 50 is shown as "x 50".
        m_ObjectiveCoinEarnedText.text = "x " + point;
        m_ObjectiveCompleteText.text = objectiveText;
        m_ObjectiveCompleteText.gameObject.SetActive(true);
    }
    public void UpdateCoin(float value)
    {
        m_CoinValue.text = value.ToString();
    }

    /// <summary>
    /// This overload reads the saved total itself instead of taking it as an argument.
    /// </summary>
    public void UpdateCoin()
    {
        m_CoinValue.text = PlayerManager.Instance.playerData.coins.ToString();
    }

    public void UpdateCurrentLevelCoin()
    {
        m_CoinValue.text = PlayerManager.Instance.currentLevelCoins.ToString();
    }

    public void UpdateObjective(int objectiveId)
    {
        m_ObjectiveCoinText[objectiveId].text = PlayerManager.Instance.CurrentLevel.objective[objectiveId].currentCount + " / " + PlayerManager.Instance.CurrentLevel.objective[objectiveId].count;
    }

    /// <summary>
    /// Has the same signature as UIManagerBase.LoadLevel and hides it. Through a UIManager
    /// reference the scene loads at once and synchronously, while through a UIManagerBase reference
    /// the base's delayed async load runs instead.
    /// </summary>
    public void LoadLevel(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }
}
