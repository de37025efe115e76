/*
 * Wires two buttons to start and stop ShareREC screen recording. The text shows the recorder's
 * availability before and after, and a recording label while it runs.
 */
using UnityEngine;
using UnityEngine.UI;
using cn.sharerec;

public class ShareRECVideo : MonoBehaviour
{
    public GameObject startBtn;
    public GameObject stopBtn;
    public Text shareStart;
    void Start()
    {
        // Shows True or False from IsAvailable.
        shareStart.text = ShareREC.IsAvailable ().ToString ();
         startBtn.GetComponent<Button>().onClick.AddListener(StartBtnFun);
        stopBtn.GetComponent<Button>().onClick.AddListener(StopBtnFun);
    }

    void Update()
    {

    }
    public void StartBtnFun()
    {
        ShareREC.StartRecorder();
        shareStart.text ="录制中..";
    }
    public void StopBtnFun()
    {
        ShareREC.StopRecorder();
        shareStart.text = ShareREC.IsAvailable ().ToString ();

    }

}
