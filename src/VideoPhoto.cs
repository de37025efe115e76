/*
 * Runs one capture button whose btnType string selects what a click does. "photo" saves a picture,
 * "video" runs a three-second countdown and then starts ShareREC recording, and "videoREC" stops
 * recording. StartVideo and EndVideo switch btnType and the button sprite between the two video
 * states, collapse or restore the surrounding panels, and show or clear the progress bar. Update
 * ends recording once MainUI.recTimeTotal seconds have passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using cn.sharerec;
/// <summary>
/// 视频录制和拍照功能、倒计时
/// </summary>
public class VideoPhoto : MonoBehaviour
{
    public static VideoPhoto instance;
    /// <summary>
    /// Set in the Inspector to photo or video. Any other value makes a click only log.
    /// </summary>
    public string btnType;//按钮类型
    public PhotoConfig dataphoto;
    public Image numberImage;
    public Sprite[] numbers;

    [Header("hideUI")]
    public GameObject scrollUI;//隐藏的界面
    public GameObject scrollTime;//隐藏的界面

    bool isStartREC;//开启录制的布尔
    float recTime;//录屏时长
    [Header("录制进度")]
    public Image timeImg;//录屏进度
    public static VideoPhoto GetInstance()
    {
        return instance;
    }
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        isStartREC = false;
        numberImage.gameObject.SetActive(false);
        GetComponent<Button>().onClick.AddListener(BtnClickFun);
    }

    void Update()
    {
        if (isStartREC)
        {
            recTime += Time.deltaTime;
            // Progress is elapsed time over total time. With a total of 10, 2.5 s fills a quarter
            // of the bar.
            timeImg.fillAmount = (1f / MainUI.recTimeTotal) * recTime;
            // Reaching the total calls EndVideo, which clears isStartREC, so this runs once per
            // recording.
            if (recTime >= MainUI.recTimeTotal)
            {
                EndVideo();
                Debug.Log("结束录制");
            }
        }
    }

    public void BtnClickFun()
    {
        if (btnType == "photo")
        {
            Debug.Log("拍照");
            PreviewAndSave.GetInstance().SavePhoto();

        }
        else if (btnType == "video")
        {
            StartCoroutine(DoStartCountDown());
        }
        else if (btnType == "videoREC")
        {
            EndVideo();
        }
        Debug.Log("btnType   === " + btnType + "   time = " + MainUI.recTimeTotal);

    }

    /// <summary>
    /// 开始录制
    /// </summary>
    public void StartVideo()
    {
        Debug.Log("录制视频");
        btnType = "videoREC";
        GetComponent<Image>().sprite = dataphoto.videoPuase;
        numberImage.gameObject.SetActive(false);
        isStartREC = true;
        recTime = 0;
        // A Y scale of 0 hides these panels without deactivating them. EndVideo sets the scale
        // back to 1.
        scrollUI.transform.localScale = new Vector3(1, 0, 1);
        scrollTime.transform.localScale = new Vector3(1, 0, 1);
        timeImg.gameObject.SetActive(true);
        timeImg.fillAmount = 0;


        ShareREC.StartRecorder();
    }
    /// <summary>
    /// 结束录制
    /// </summary>
    public void EndVideo()
    {
        btnType = "video";
        GetComponent<Image>().sprite = dataphoto.video;
        isStartREC = false;
        numberImage.gameObject.SetActive(false);
        scrollUI.transform.localScale = new Vector3(1, 1, 1);
        scrollTime.transform.localScale = new Vector3(1, 1, 1);
        timeImg.fillAmount = 0;
        timeImg.gameObject.SetActive(false);
        ShareREC.StopRecorder();
    }

    /// <summary>
    /// 倒计时3秒
    /// </summary>
    /// <returns></returns>
    IEnumerator DoStartCountDown()
    {
        // Disabling the object named EventSystem blocks UI input during the countdown, so the
        // button cannot start a second countdown. It is re-enabled after StartVideo.
        GameObject go = GameObject.Find("EventSystem");
        go.SetActive(false);
        Debug.Log("开始时间 = " + Time.time);
        RectTransform numberImageRect = numberImage.GetComponent<RectTransform>();
        // Counts 2, 1, 0, showing numbers[2], numbers[1] and numbers[0] for one second each, so
        // numbers needs at least three sprites.
        int countIndex = 2;
        numberImage.gameObject.SetActive(true);

        while (countIndex >= 0)
        {
            numberImage.sprite = numbers[countIndex];
            numberImage.SetNativeSize();
            // Each digit starts at 1.5 scale and full white, then shrinks to 0.1 scale and fades
            // to 0.1 alpha over its second.
            numberImageRect.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            numberImage.color = Color.white;
            numberImageRect.DOScale(0.1f, 1).SetEase(Ease.InOutCubic);
            numberImage.DOFade(0.1f, 1).SetEase(Ease.InExpo);
            yield return new WaitForSeconds(1);
            countIndex--;
        }
        StartVideo();
        go.SetActive(true);
        Debug.Log("结束时间 = " + Time.time);
    }
}
