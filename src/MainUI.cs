/*
 * Drives the main screen, the scan screen and the video panel, and restarts the Vuforia camera in
 * the chosen direction. MainSaoFun enters scanning with a caller index: 1 from the main scan
 * button, 2 from the detail panel. BackBtnFun returns to the main screen and uses that index to
 * decide whether the scan list reopens. Other components reach this class through the static
 * instance set in Awake, which is only valid once Awake has run. Update also handles a double
 * Escape press to quit, and stops the camera once after startup.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
/// <summary>
/// 大UI界面的展示和关闭
/// </summary>
public class MainUI : MonoBehaviour
{
    public static MainUI instance;
    public GameObject mainSaoBtn;//主界面的扫描按钮
    public GameObject mainObj;//主界面
    public GameObject backBtn;//返回按钮
    public GameObject cameraBtn;//切换相机按钮
    /// <summary>
    /// True while the back camera is running. MainSaoFun sets it because it starts the back camera,
    /// and CameraBtnFun flips it after each switch.
    /// </summary>
    private bool isChangeCamera;//前后相机切换
    /// <summary>
    /// Recording length in seconds. VideoPhoto reads it to fill its progress bar and to end
    /// recording.
    /// </summary>
    public static float recTimeTotal = 10; //录制时长
    public GameObject sys;//获取 canvas 预制体
    public GameObject SaoObjUI;//扫描界面
    public GameObject saoMiaoList;//保存在此界面
    public GameObject saomiaoBtn;//扫描列表
    public GameObject gengduoBtn;//更多按钮
    public GameObject gengDuoUI;//更多
    /// <summary>
    /// 1 when scanning was entered from the main screen, 2 when entered from the detail panel.
    /// BackBtnFun reads it.
    /// </summary>
    public int cameraIndex = 0;
    public GameObject videoBtn;//显示视频播放的按钮
    public GameObject videoUI;
    public VideoPlayer vPlayer;//视频播放
    public RawImgConfig videoRawCongif;
    public RectTransform videoTex;
    public static MainUI GetInstance()
    {
        return instance;
    }
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Lets the first Update that sees the Vuforia camera active stop it once, so the camera
        // stays off until a scan starts it.
        isCamera = true;
        isChangeCamera = false;
        SaoObjUI.SetActive(false);
        gengDuoUI.SetActive(false);
        videoBtn.SetActive(false);
        // Clearing the clip first keeps MainSaoFun from showing the replay button when scanning
        // starts from the main screen.
        mainSaoBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            vPlayer.clip = null;
            MainSaoFun(1);
        });
        backBtn.GetComponent<Button>().onClick.AddListener(BackBtnFun);
        cameraBtn.GetComponent<Button>().onClick.AddListener(CameraBtnFun);
        saomiaoBtn.GetComponent<Button>().onClick.AddListener(SaoMiaoListFun);
        gengduoBtn.GetComponent<Button>().onClick.AddListener(GengDuoFun);
        videoBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            StartCoroutine(PlayerVideoFun());
        });
        // The video surface starts off to the right of the screen at zero scale. PlayerVideoFun
        // and OneTimePlayVideo slide it to anchor 0,0 and grow it to full size.
        videoTex.position = new Vector3(Screen.width, 0);
        videoTex.localScale = Vector3.zero;
    }
    /// <summary>
    /// 按钮打开扫描界面
    /// </summary>
    public void MainSaoFun(int camIndex)
    {
        // Resetting the stored count to -1 makes the next matching find in fourManger show its
        // first object.
        PlayerPrefs.SetInt(CardInfo.fourFoundNumber, -1);
        // A clip left by the detail panel gets a fresh render target in place of the released old
        // one, and the button to replay it is shown.
        if (vPlayer.clip)
        {
            if (vPlayer.targetTexture) vPlayer.targetTexture.Release();
            videoTex.GetComponent<RawImage>().texture = new RenderTexture(600, 1068, 16);
            vPlayer.targetTexture = videoTex.GetComponent<RawImage>().texture as RenderTexture;
            videoBtn.SetActive(true);
        }
        Debug.Log("  camIndex= " + camIndex);
        cameraIndex = camIndex;
        mainObj.SetActive(false);
        saoMiaoList.SetActive(false);
        isChangeCamera = true;
        SaoObjUI.SetActive(true);
        // The back camera is started here, which matches isChangeCamera being set true above.
        CameraBack();
    }

    /// <summary>
    /// 返回按钮，关闭扫描界面
    /// </summary>
    public void BackBtnFun()
    {
        Debug.Log("   回到主界面     cameraIndex  == " + cameraIndex);
        // Reports the current found name as lost, so listeners hide what they showed for it.
        CameraModel.GetInstance().LostCardName(CameraModel.GetInstance().foundName);
        mainObj.SetActive(true);
        // Only index 2 reopens the scan list, returning the user to the list they came from.
        if (cameraIndex == 1)
        {
            saoMiaoList.SetActive(false);
        }
        else if (cameraIndex == 2)
        {
            saoMiaoList.SetActive(true);
        }
        vPlayer.clip = null;
        videoBtn.SetActive(false);
        // Stop followed by Deinit leaves the camera released until the next MainSaoFun.
        Vuforia.CameraDevice.Instance.Stop();
        Vuforia.CameraDevice.Instance.Deinit();
    }

    /// <summary>
    /// 切换相机方向
    /// </summary>
    public void CameraBtnFun()
    {
        if (isChangeCamera)
        {
            CameraFront();
        }
        else
        {
            CameraBack();
        }
        isChangeCamera = !isChangeCamera;
    }
    //后置摄像头 back
    public void CameraBack()
    {
        //停止摄像头
        Vuforia.CameraDevice.Instance.Stop();
        // 销毁原有的摄像机
        Vuforia.CameraDevice.Instance.Deinit();
        // The direction is chosen only at Init, so the device is stopped and deinitialised above
        // and started again below.
        Vuforia.CameraDevice.Instance.Init(Vuforia.CameraDevice.CameraDirection.CAMERA_BACK);
        // 开启摄像头，以新的方向方向扫描；
        Vuforia.CameraDevice.Instance.Start();
    }
    //前置摄像头 front
    public void CameraFront()
    {
        //停止摄像头
        Vuforia.CameraDevice.Instance.Stop();
        // 销毁原有的摄像机
        Vuforia.CameraDevice.Instance.Deinit();
        Vuforia.CameraDevice.Instance.Init(Vuforia.CameraDevice.CameraDirection.CAMERA_FRONT);
        // 开启摄像头，以新的方向方向扫描；
        Vuforia.CameraDevice.Instance.Start();
    }
    /// <summary>
    /// 打开扫描列表
    /// </summary>
    public void SaoMiaoListFun()
    {
        saoMiaoList.SetActive(true);
    }

    /// <summary>
    /// 打开更多界面
    /// </summary>
    public void GengDuoFun()
    {
        gengDuoUI.SetActive(true);
    }

    IEnumerator PlayerVideoFun()
    {
        videoUI.SetActive(true);
        // Stopping first makes playback begin from the start once the grow tween ends.
        vPlayer.Stop();
        yield return new WaitForSeconds(0.1f);
        // Both tweens last one second. Playback starts only when the scale tween completes, with
        // audio routed to the AudioSource on the player's object.
        videoTex.DOAnchorPos(new Vector3(0, 0), 1, false);
        videoTex.DOScale(new Vector3(1f, 1f, 1f), 1).OnComplete(() =>
        {
            vPlayer.SetTargetAudioSource(0, vPlayer.gameObject.GetComponent<AudioSource>());
            vPlayer.Play();
            // The count is raised on videoRawCongif whichever clip is currently loaded.
            videoRawCongif.playNum++;
        });
    }
    public IEnumerator OneTimePlayVideo(RawImgConfig vp)
    {
        // A new 600x1068 render target is made on every call; the previous one is released.
        if (vPlayer.targetTexture) vPlayer.targetTexture.Release();
        videoTex.GetComponent<RawImage>().texture = new RenderTexture(600, 1068, 16);
        vPlayer.targetTexture = videoTex.GetComponent<RawImage>().texture as RenderTexture;
        vPlayer.clip = vp.videoClip;
        videoUI.SetActive(true);
        vPlayer.Stop();
        yield return new WaitForSeconds(0.1f);
        videoTex.DOAnchorPos(new Vector3(0, 0), 1, false);
        videoTex.DOScale(new Vector3(1f, 1f, 1f), 1).OnComplete(() =>
        {
            vPlayer.SetTargetAudioSource(0, vPlayer.gameObject.GetComponent<AudioSource>());
            vPlayer.Play();
            // Raising the count here means VideoPlayOnceFun will not auto-play this config again.
            vp.playNum++;
        });
    }

    void Update()
    {
        ExitDetection();
        // isCamera is true only from Start until this first stop, so this branch runs at most
        // once.
        if (Vuforia.CameraDevice.Instance.IsActive() && isCamera)
        {
            Debug.Log(" <color=red>   停止识别    </color>");
            Vuforia.CameraDevice.Instance.Stop();
            isCamera = false;
        }
        // The P key only logs whether the camera is running.
        if (Input.GetKeyDown(KeyCode.P))
        {
            Debug.Log("CameraDevice.Instance.IsActive()  ==" + Vuforia.CameraDevice.Instance.IsActive());
        }
    }

    bool isCamera;
    bool IsTiming = false;  //是否开始计时
    float CountDown = 0;   //倒计时
    /// <summary>
    /// 安卓返回监听
    /// </summary>
    void ExitDetection()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            Debug.Log("   12  quit =" + CountDown);
            // The first press stores the time, and a second press within two seconds quits.
            // Example: a press at 5.0 s followed by one at 6.2 s quits, while no second press
            // after 7.0 s clears the timer.
            if (CountDown == 0)
            {
                CountDown = Time.time;
                IsTiming = true;
            }
            else
            {
                Debug.Log("Quit Game");
                Application.Quit();
            }

        }
        // This check runs every frame, so the window closes on the first frame that is more than
        // two seconds after the first press.
        if (IsTiming && Time.time - CountDown > 2)
        {
            CountDown = 0;
            IsTiming = false; //计时2秒，退出计时，CountDown清0 
        }
    }
}
