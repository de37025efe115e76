/*
 * Asset describing one detail entry: image, video clip, purchase link, and a play counter that
 * RawUI checks before auto-playing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

//展示的贴图
[CreateAssetMenu(menuName = "Assets/DataConfig/RawItem")]
public class RawImgConfig : ScriptableObject
{
    public Texture2D rawImg;
    public VideoClip videoClip;
    public string buyURL;
    public int playNum;
}
