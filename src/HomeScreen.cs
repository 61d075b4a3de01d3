/*
 * Drives the home menu. It plays entry and exit animations, shows the saved coin total, and routes
 * clicks to other screens through the ScreenBase toggle event. At Start it also has the customize
 * screen apply the saved look, so the cat appears customized before that screen opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeScreen : ScreenBase
{
    private Animator m_Animator;

    [SerializeField] private Animator m_RoundButtonAnimator;
    
    [SerializeField] private CustomizeScreen m_CustomizeScreen;

    [SerializeField] private Text m_CoinValue;

    private void Awake()
    {
        // Fetched in Awake from the same GameObject, so it is set before OnEnable calls
        // PlayAnimation.
        m_Animator = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        PlayAnimation(true);
        m_CoinValue.text = PlayerManager.Instance.playerData.coins.ToString();
    }

    private void Start()
    {
        m_CustomizeScreen.ResetCustomization();
        m_CoinValue.text = PlayerManager.Instance.playerData.coins.ToString();
    }

    private void PlayAnimation(bool forward)
    {
        m_Animator.SetBool("Forward", forward);
        m_RoundButtonAnimator.SetBool("Forward", forward);
    }

    public void OnSinglePlayerClick()
    {
        AMenu.mInstance.showRateCenter(7);
        // Each navigation click reverses both animations, then requests the target screen on and
        // Home off, both with a 1.5 second wait.
        PlayAnimation(false);
        OnToggleScreen(ScreenType.SinglePlayer, true,1.5f);
        OnToggleScreen(ScreenType.Home, false,1.5f);
    }

    public void OnMultiplePlayerClick()
    {
        PlayAnimation(false);
        OnToggleScreen(ScreenType.Multiplayer, true,1.5f);
        OnToggleScreen(ScreenType.Home, false,1.5f);
    }

    public void OnCatCustomizeClick()
    {
        PlayAnimation(false);
        OnToggleScreen(ScreenType.Customize, true,1.5f);
        OnToggleScreen(ScreenType.Home, false,1.5f);
    }

    public void OnMoreGamesClick()
    {

    }

    public void OnInviteFriendClick()
    {
        
    }

    public void OnRateUsClick()
    {
        Application.OpenURL("market://details?id=com.quarivo.unleasheddog");
    }

    public void OnExitClick()
    {
        // Saves before quitting so the latest coins and choices are kept.
        PlayerManager.Instance.SaveData();
        Application.Quit();
    }

}
