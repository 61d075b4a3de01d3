/*
 * Shows the level buttons with their lock, cost and stars from the saved level data. A level click
 * either unlocks the level for coins, starts it, or reports too few coins. The coin text refreshes
 * on each enable and after an unlock.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SinglePlayerScreen : ScreenBase
{
    [SerializeField] private Animator m_PlayButtonAnimator;

    [SerializeField]private PlayButton[] m_PlayButton;

    [SerializeField] private GameObject m_NotEnoughCoins;

    [SerializeField] private Text m_CoinValue;

    private void OnEnable() 
    {
        UpdateCoinValue();
    }

    void Start()
    {
        SetPlayButtons();
    }

    /// <summary>
    /// Button i is paired with level[i] here, while OnPlayButtonClick takes a 1-based level, so
    /// button 0 is level 1.
    /// </summary>
    private void SetPlayButtons()
    {
        for (int i = 0; i < m_PlayButton.Length; i++)
        {
            m_PlayButton[i].lockedGameObj.SetActive(!PlayerManager.Instance.playerData.level[i].isLevelUnlocked);
            m_PlayButton[i].starGameObj.SetActive(PlayerManager.Instance.playerData.level[i].isLevelUnlocked);

            m_PlayButton[i].coinNeeded.text = PlayerManager.Instance.playerData.level[i].coinsRequired.ToString();

            for (int j =0; j < PlayerManager.Instance.playerData.level[i].starsEarned; j++)
            {
                m_PlayButton[i].stars[j].SetActive(true);
            }
        }
    }

    private void PlayAnimation(bool forward)
    {
        m_PlayButtonAnimator.SetBool("Forward", forward);
    }

    /// <summary>
    /// The checks run in order. A locked level the coins cover is unlocked but not started: 200
    /// coins and a cost of 150 leave 50. An unlocked level is loaded by its levelName after the
    /// loading screen is requested with no wait. Any other case, a locked level costing more than
    /// the coins, shows the not-enough-coins panel.
    /// </summary>
    public void OnPlayButtonClick(int level)
    {
        if (PlayerManager.Instance.playerData.level[level - 1].coinsRequired <=
            PlayerManager.Instance.playerData.coins &&
            !PlayerManager.Instance.playerData.level[level - 1].isLevelUnlocked)
        {
            AMenu.mInstance.showRateCenter(6);

            PlayerManager.Instance.playerData.coins -=
                PlayerManager.Instance.playerData.level[level - 1].coinsRequired;

            PlayerManager.Instance.playerData.level[level - 1].isLevelUnlocked = true;

            m_PlayButton[level - 1].lockedGameObj.
                SetActive(!PlayerManager.Instance.playerData.level[level - 1].isLevelUnlocked);

            m_PlayButton[level - 1].starGameObj.
                SetActive(PlayerManager.Instance.playerData.level[level - 1].isLevelUnlocked);

            m_PlayButton[level - 1].coinNeeded.
                text = PlayerManager.Instance.playerData.level[level - 1].coinsRequired.ToString();

            UpdateCoinValue();

            PlayerManager.Instance.SaveData();
        }
        else if (PlayerManager.Instance.playerData.level[level - 1].isLevelUnlocked)
        {
            OnToggleScreen(ScreenType.Loading, true, 0);
            // The level number is stored and PlayerManager.ResetData is called before LoadLevel
            // runs.
            PlayerManager.Instance.currentLevelNo = level;
            PlayerManager.Instance.ResetData();
            MenuManager.Instance.LoadLevel(PlayerManager.Instance.playerData.level[level - 1].levelName);
            
        }
        else
        {
            m_NotEnoughCoins.SetActive(true);
        }
    }

    private void UpdateCoinValue()
    {
        m_CoinValue.text = PlayerManager.Instance.playerData.coins.ToString();
    }

    /// <summary>
    /// Same pattern as the home screen: exit animation, then Home on and this screen off with a 1.5
    /// second wait.
    /// </summary>
    public void OnBackButtonClick()
    {
        PlayAnimation(false);
        OnToggleScreen(ScreenType.Home, true,1.5f);
        OnToggleScreen(ScreenType.SinglePlayer, false,1.5f);
    }
}
