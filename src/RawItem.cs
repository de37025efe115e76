/*
 * A list entry tied to one RawImgConfig. Its image button makes that config MainUI's current one
 * and shows it through RawUI. Its camera button makes that config current, sets the video player's
 * clip to the config's clip, and calls MainSaoFun(2).
 */
using UnityEngine;
using UnityEngine.UI;

public class RawItem : MonoBehaviour 
{
    public GameObject imgBtn;
    public GameObject cameraBtn;
    public RawImgConfig itmeName;
	// Use this for initialization
	void Start () 
    {
        imgBtn.GetComponent<Button>().onClick.AddListener(OnImgBtnFun);
        cameraBtn.GetComponent<Button>().onClick.AddListener(OnCameraBtnFun);
	}
    public void OnImgBtnFun()
    {
        /*
         保存当前视频使用状态
        加载出来加载过得图片   显示出来
         */
        MainUI.GetInstance().videoRawCongif = itmeName;
        // Logs the config's asset name and its rawImg field.
        Debug.Log(" itmeName=   " + itmeName.name + "  " + itmeName.rawImg);
        RawUI.GetInstance().SetRawImage(itmeName);
        
    }
    public void OnCameraBtnFun()
    {
        // Both buttons store this config in videoRawCongif first, so later MainUI code works on
        // this item.
        MainUI.GetInstance().videoRawCongif = itmeName;
        MainUI.GetInstance().vPlayer.clip = itmeName.videoClip;
        MainUI.GetInstance().MainSaoFun(2);
    } 
}
