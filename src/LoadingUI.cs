/*
 * Shows an iPad-style or iPhone-style splash based on the screen's aspect ratio. It then loads
 * scene index 1 in the background, keeping the scene from activating until Update sees the load
 * has reached 0.9.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingUI : MonoBehaviour 
{
    AsyncOperation asy;
    public GameObject iphoneSpr;
    public GameObject ipadSpr;
	// Use this for initialization
	void Start () 
    {
        ScreenSize();
        StartCoroutine(LoadScene());
	}
    IEnumerator LoadScene()
    {
	    
        asy=   SceneManager.LoadSceneAsync(1);
        asy.allowSceneActivation = false;
         yield return asy;
    }
	// Update is called once per frame
	void Update () 
    {
        // While activation is off, progress stops at 0.9, so this check is what lets the scene
        // switch in.
        if (asy.progress >= 0.9f)
        {
            asy.allowSceneActivation = true;
        }
	}
    /// <summary>
    /// 根据设备选择展示图片
    /// </summary>
    public void ScreenSize()
    {
        // Using the shorter and longer sides makes the ratio the same in portrait and landscape.
        float width=Screen.width<Screen.height?Screen.width:Screen.height;
        float height= Screen.width < Screen.height ? Screen.height : Screen.width;
        Debug.Log("    w  h   :"+width+"   "+height);
        // 1536 x 2048 gives 0.75 and shows the iPad splash; 1080 x 1920 gives 0.5625 and shows the
        // iPhone splash.
        if ((width / height) > 0.7f && (width / height) < 0.8f)
        {
            ipadSpr.SetActive(true);
            iphoneSpr.SetActive(false);
        }
        else
        {
            ipadSpr.SetActive(false);
            iphoneSpr.SetActive(true);
        }
    }
}
