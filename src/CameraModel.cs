/*
 * Turns Vuforia card found and lost events into Messenger broadcasts, and keeps the camera in
 * continuous autofocus. A found card can first trigger a one-time video through FoundOneTimes.
 * When that happens, the found name is not stored and nothing is broadcast. A lost card starts a
 * countdown of gudingTime seconds. A new found event that gets past the video check stops the
 * countdown. If the countdown runs out, both stored names are cleared and the CardInfo PlayerPrefs
 * counter is set to -1.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class CameraModel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake wins, and GetInstance returns null until one has.
    /// </summary>
    public static CameraModel instance;
    public bool isRestart = false;
    public float restartTime;
    public static CameraModel GetInstance()
    {
        return instance;
    }
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Length of the countdown after a loss, in seconds; restartTime is refilled from it at Start,
    /// on each loss and on expiry.
    /// </summary>
    public float gudingTime = 20;
    public string foundName = string.Empty;
    public string lostName = string.Empty;

    void Start()
    {
        isRestart = false;
        restartTime = gudingTime;
        VuforiaARController.Instance.RegisterVuforiaStartedCallback(OnVuforiaStarted);
        VuforiaARController.Instance.RegisterOnPauseCallback(OnPaused);

        // Logs the type of every component on this object once at startup.
        foreach (var item in this.gameObject.GetComponents<Component>())
        {
            print("组件   " + item.GetType());
        }
    }

    void Update()
    {
        if (isRestart)
        {
            // Counts down in real seconds, e.g. about 1200 frames at 60 fps for the default 20.
            restartTime -= Time.deltaTime;

            if (restartTime < 0)
            {
                // Names become null, not empty, so after a timeout any found card differs from
                // lostName and resets the counter.
                foundName = null;
                lostName = null;
                isRestart = false;
                restartTime = gudingTime;
				PlayerPrefs.SetInt (CardInfo.fourFoundNumber, -1);
            }
        }

        // Any tap asks the camera for continuous autofocus again.
        if (Input.GetMouseButtonDown(0))
        {
            CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        }


    }

    public void FoundCardName(string found)
    {
		// Finding a card other than the last one lost resets the stored counter; finding the same
		// lost card again keeps it.
		if (lostName != found) {
			PlayerPrefs.SetInt (CardInfo.fourFoundNumber, -1);
		}
            
        // When a one-time video starts, this returns before foundName is updated and before the
        // countdown is stopped.
        if (FoundOneTimes(found))
        {
            return;
        }
        foundName = found;
        isRestart = false;
        Debug.Log("lostName =" + lostName + "  found card name  = " + found);
        // "baozha" maps to tonghuaFoundEvt, phone01 to phone04 to fourAnimatorFoundEvt, and 100jz
        // or 100jf to foundName; any other name is only stored.
        if (found == "baozha")
        {
            Messenger.Broadcast(EvtSystem.tonghuaFoundEvt);
        }
        else if (found == "phone01" || found == "phone02" || found == "phone03" || found == "phone04")
        {
            Debug.Log("  found == " + found);
            Messenger.Broadcast(EvtSystem.fourAnimatorFoundEvt);
        }
        else if (found == "100jz" || found == "100jf")
        {
            Debug.Log("           44     ");
            Messenger.Broadcast(EvtSystem.foundName);
        }
    }
    public void LostCardName(string lost)
    {
        // The countdown restarts at full length on every loss, even if one is already running.
        restartTime = gudingTime;
        lostName = lost;
        isRestart = true;
        if (lost == "baozha")
        {
            Messenger.Broadcast(EvtSystem.tonghuaLostEvt);
        }
        else if (lost == "phone01" || lost == "phone02" || lost == "phone03" || lost == "phone04")
        {
            Debug.Log("   12  lost");
            Messenger.Broadcast(EvtSystem.fourAnimatorLostEvt);
        }
        else if (lost == "100jf" || lost == "100jz")
        {
            Messenger.Broadcast(EvtSystem.lostName);
        }
    }

    private void OnVuforiaStarted()
    {
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
    }
    private void OnPaused(bool paused)
    {
        if (!paused) // resumed
        {
            // Set again autofocus mode when app is resumed
            CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        }
    }

    /// <summary>
    /// Loads the RawImgConfig asset for the card's group from Resources on every call, and starts
    /// MainUI's one-time video coroutine when playNum is 0. Returns true only in that case. Names
    /// outside the three groups always return false.
    /// </summary>
    public bool FoundOneTimes(string foundName)
    {
        RawImgConfig rawImgConfig;
        if (foundName == "shenfengzhen")
        {
            rawImgConfig = Resources.Load("DataConfig/rawRule") as RawImgConfig;
            Debug.Log("rule number " + rawImgConfig.playNum);
            if (rawImgConfig.playNum == 0)
            {
                StartCoroutine(MainUI.GetInstance().OneTimePlayVideo(rawImgConfig));
                return true;
            }
        }
        else if (foundName == "phone01" || foundName == "phone02" || foundName == "phone03" || foundName == "phone04")
        {
            rawImgConfig = Resources.Load("DataConfig/rawAnimator") as RawImgConfig;
            Debug.Log("animator number " + rawImgConfig.playNum);
            if (rawImgConfig.playNum == 0)
            {
                StartCoroutine(MainUI.GetInstance().OneTimePlayVideo(rawImgConfig));
                return true;
            }
        }
        else if (foundName == "100jz" || foundName == "100jf")
        {
            rawImgConfig = Resources.Load("DataConfig/rawTiananmen") as RawImgConfig;
            if (rawImgConfig.playNum == 0)
            {
                StartCoroutine(MainUI.GetInstance().OneTimePlayVideo(rawImgConfig));
                return true;
            }
        }
        return false;

    }
}
