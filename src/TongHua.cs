using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
/// <summary>
/// 识别童话box成功 出现漂浮效果 然后箱子缩放到0 位置置到001
/// </summary>
public class TongHua : MonoBehaviour
{
    //漂浮的箱子
    public GameObject tonghuaObj;
    //起始爆炸效果
    public GameObject effectObj;
    void Start()
    {
        Messenger.AddListener(EvtSystem.tonghuaFoundEvt, foundFun);
        Messenger.AddListener(EvtSystem.tonghuaLostEvt, lostFun);
         // After 2 seconds the box is moved under this object, so it follows this object from then
         // on.
         Invoke("SetParent",2);
    }
    public void SetParent()
    {
        Debug.Log(" 童话 SetParent ");
         tonghuaObj.transform.SetParent(this.transform);
    }
    void Update()
    {

    }

    public void foundFun()
    {
        Debug.Log("  显示 ");
        effectObj.SetActive(true);
        effectObj.transform.GetComponent<DOTweenPath>().DOPlay();
        // When the burst path ends, the effect is rewound and hidden, and the box appears at 0.2
        // scale. The previous find's listener is removed first, so it runs once.
        effectObj.transform.GetComponent<DOTweenPath>().onComplete.RemoveAllListeners();
        effectObj.transform.GetComponent<DOTweenPath>().onComplete.AddListener(()=>
        {
            Debug.Log("<color=red>    完成    </color>");
            effectObj.transform.GetComponent<DOTweenPath>().DORewind();
            effectObj.SetActive(false);
            tonghuaObj.SetActive(true);
            tonghuaObj.transform.localScale = new Vector3(1, 1, 1) * 0.2f;
            tonghuaObj.transform.localEulerAngles = new Vector3(-90, 180, 0);
        });
    }
    public void lostFun()
    {
        Debug.Log("  隐藏 ");
        // Losing the card hides both objects and rewinds the effect, so the next find plays it
        // from its start.
        tonghuaObj.SetActive(false);
        effectObj.SetActive(false);
           effectObj.transform.GetComponent<DOTweenPath>().DORewind();

    }
}
