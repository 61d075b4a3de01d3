/*
 * Drives the menu scene. Screen toggle requests handled by UIManagerBase end in a delayed switch
 * that shows or hides one of five screen objects. Start keeps the device from sleeping, and a
 * helper picks a random idle pose for the menu cat's Animator.
 */
using System.Collections;
using UnityEngine;

public class MenuManager : UIManagerBase
{
    [SerializeField] private GameObject m_HomeScreen;
    [SerializeField] private GameObject m_SinglePlayerScreen;
    [SerializeField] private GameObject m_MultiPlayerScreen;
    [SerializeField] private GameObject m_CustomizeScreen;
    [SerializeField] private GameObject m_LoadingScreen;

    [SerializeField] private Animator m_CatAnimator;

    #region singleton
    private static MenuManager _instance;

    public static MenuManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<MenuManager>();
            }
            return _instance;
        }
    }
    #endregion
    private void Start()
    {
        // Keeps the display from dimming while the menu and later scenes run.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    protected override IEnumerator WaitAndToggleScreen(ScreenType screenType, bool toggle, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // Screen types not listed here, such as LevelClear, are ignored after the wait.
        switch (screenType)
        {
            case ScreenType.Home:
                m_HomeScreen.SetActive(toggle);
                break;

            case ScreenType.SinglePlayer:
                m_SinglePlayerScreen.SetActive(toggle);
                break;

            case ScreenType.Multiplayer:
                m_MultiPlayerScreen.SetActive(toggle);
                break;           
            
            case ScreenType.Customize:
                m_CustomizeScreen.SetActive(toggle);
                break;

            case ScreenType.Loading:
                m_LoadingScreen.SetActive(toggle);
                break;
        }
    }

    private void PlayRandomIdleCatAnimation()
    {
        // Integer Random.Range excludes the upper bound, so the value is 0 to 11, then passed as a
        // float parameter.
        int randValue = Random.Range(0, 12);
        m_CatAnimator.SetFloat("RandomIdle", randValue);
    }
}
