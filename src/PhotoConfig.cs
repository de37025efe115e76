/*
 * Asset holding the capture button sprites. VideoPhoto swaps between the video and videoPuase
 * sprites.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "Assets/DataConfig/pohotUI")]
public class PhotoConfig : ScriptableObject
{
    //拍照按钮图片
    public Sprite photo;
    //视频按钮图片
    public Sprite video;
    //视频录制情况按钮图片
    public Sprite videoPuase;

}
