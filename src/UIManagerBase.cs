/*
 * Base for the scene UI managers. While enabled, it listens to ScreenBase.ToggleScreen and turns
 * each request into a delayed coroutine supplied by the subclass. It can also load scenes
 * asynchronously after a short pause.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class UIManagerBase : MonoBehaviour
{
    protected virtual void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled or destroyed manager stops receiving
        // requests.
        ScreenBase.ToggleScreen += ToggleScreen;
    }

    protected virtual void OnDisable()
    {
        ScreenBase.ToggleScreen -= ToggleScreen;
    }

    public void ToggleScreen(ScreenType screenType, bool toggle, float waitTime)
    {
        StartCoroutine(WaitAndToggleScreen(screenType, toggle, waitTime));
    }

    public void LoadLevel(string levelName)
    {
        StartCoroutine(LoadGameScene(levelName));
    }

    private IEnumerator LoadGameScene(string levelName)
    {
        // Loading begins 0.5 seconds after LoadLevel is called.
        yield return new WaitForSeconds(0.5f);
        AsyncOperation loadSceneAsync = SceneManager.LoadSceneAsync(levelName);
        yield return loadSceneAsync;
    }

    protected abstract IEnumerator WaitAndToggleScreen(ScreenType screenType, bool toggle, float waitTime);
}
