/*
 * Listens for found and lost events. When the name in CameraModel matches needName, it spawns the
 * prefab under this transform on a find and destroys it on a loss.
 */
using UnityEngine;
/// <summary>
/// 识别发现物体生成物体，识别丢失物体隐藏物体
/// </summary>
public class FoundOrLostCard : MonoBehaviour
{
    public GameObject prefab;
    public string needName; //需要的名字
    GameObject go;
    void Start()
    {
        Messenger.AddListener(EvtSystem.foundName, OnFoundCardName);
        Messenger.AddListener(EvtSystem.lostName, OnLostCardName);
    }
    public void OnLostCardName()
    {
        if (CameraModel.GetInstance().lostName == needName)
        {
            Destroy(go);
        }
    }

    public void OnFoundCardName()
    {
        if (CameraModel.GetInstance().foundName == needName)
        {
            // go keeps only the latest instance, so a second matching find before a loss leaves
            // the earlier copy in place.
            go = Instantiate(prefab);
            go.transform.SetParent(transform);
        }

    }
}
