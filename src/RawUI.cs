/*
 * Shows the detail panel for a scanned item. SetRawImage loads the config's image, link and clip,
 * then opens the panel. Half a second later it auto-plays the video through MainUI if MainUI's
 * shared config has never played. The camera button sends the user back to scanning in mode 2 and
 * closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
/// <summary>
/// 通过点击扫描出来的名字。展示特效贴图和视频
/// </summary>
public class RawUI : MonoBehaviour
{
    public static RawUI instance;
    public GameObject xqObj;
    public RawImage rawimg;
    public GameObject closeBtn;
    public GameObject shareBtn;
    public GameObject buyBtn;
    public GameObject cameraBtn;
    public GameObject videoBtn;
    private string URL;
    public static RawUI GetInstance()
    {
        return instance;
    }
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        shareBtn.SetActive(false);
        closeBtn.GetComponent<Button>().onClick.AddListener(CloseUI);
        shareBtn.GetComponent<Button>().onClick.AddListener(ShareFun);
        buyBtn.GetComponent<Button>().onClick.AddListener(BuyFun);
        cameraBtn.GetComponent<Button>().onClick.AddListener(CameraFun);
        videoBtn.GetComponent<Button>().onClick.AddListener(VideoFun);
        // The panel starts hidden until SetRawImage opens it.
        CloseUI();
    }

    public void SetRawImage(RawImgConfig itemName)
    {
        // Setting the clip on MainUI's player is what later makes MainSaoFun show the replay
        // button.
        MainUI.GetInstance().vPlayer.clip = itemName.videoClip;
        rawimg.texture = itemName.rawImg;
        // An empty or null link hides the buy button, so BuyFun can only be clicked when a link
        // exists.
        URL = itemName.buyURL;
        //按钮显示隐藏
        if (string.IsNullOrEmpty(URL))
        {
            buyBtn.SetActive(false);
        }
        else
        {
            buyBtn.SetActive(true);
        }
        OpenUI();
        StartCoroutine(VideoPlayOnceFun());
    }
    /// <summary>
    /// 分享
    /// </summary>
    public void ShareFun()
    {

    }
    public void BuyFun()
    {
        Application.OpenURL(URL);
    }
    public void VideoFun()
    {
        StartCoroutine(MainUI.GetInstance().OneTimePlayVideo(MainUI.GetInstance().videoRawCongif));
    }

    IEnumerator VideoPlayOnceFun()
    {
        yield return new WaitForSeconds(0.5f);
        // The check reads MainUI's videoRawCongif, not the config passed to SetRawImage.
        // OneTimePlayVideo raises that count, so later calls skip the auto-play.
        if (MainUI.GetInstance().videoRawCongif.playNum == 0)
        {
            StartCoroutine(MainUI.GetInstance().OneTimePlayVideo(MainUI.GetInstance().videoRawCongif));
        }
    }

    public void CameraFun()
    {
        MainUI.GetInstance().MainSaoFun(2);
        CloseUI();
    }
    public void OpenUI()
    {
        xqObj.SetActive(true);
    }
    public void CloseUI()
    {
        xqObj.SetActive(false);
    }
}
