using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 拍照：截屏保存为 PNG 并预览
/// </summary>
public class PreviewAndSave : MonoBehaviour
{
    public static PreviewAndSave instance;
    public RawImage previewImg;//预览图片
    public static PreviewAndSave GetInstance()
    {
        return instance;
    }
    void Awake()
    {
        // Each Awake replaces the static instance, so the last PreviewAndSave to wake is the one
        // returned.
        instance = this;
    }

    public void SavePhoto()
    {
        StartCoroutine(CapturePhoto());
    }

    IEnumerator CapturePhoto()
    {
        // 等这一帧画完再截屏
        yield return new WaitForEndOfFrame();
        Texture2D tex = ScreenCapture.CaptureScreenshotAsTexture();
        // Names differ only by the millisecond timestamp, and WriteAllBytes overwrites a file of
        // the same name.
        string path = Path.Combine(Application.persistentDataPath, "photo" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png");
        File.WriteAllBytes(path, tex.EncodeToPNG());
        previewImg.texture = tex;
        Debug.Log("保存照片 " + path);
    }
}
