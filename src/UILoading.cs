/*
 * Loading screen: Init waits one second, then starts an asynchronous scene load, and Update copies
 * the load's progress to the slider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UILoading : MonoBehaviour
{
    [SerializeField] Slider slider_Loading;
    AsyncOperation async;

    void Start()
    {
        slider_Loading.value = 0;
    }

    void Update()
    {
        // async stays null through the one-second wait, so the slider holds at 0 until the load
        // begins.
        if (async != null)
        {
            slider_Loading.value = async.progress;
        }

    }
    public void Init(string sceneName)
    {
        StartCoroutine(LoadScene(sceneName));
    }

    IEnumerator LoadScene(string sceneName)
    {
        yield return new WaitForSeconds(1f);
        async = SceneManager.LoadSceneAsync(sceneName);
    }
}
