using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
public class EffectPlayer : MonoBehaviour
{

    public EffectInfo[] effectObjs;

    int index = 0;
    void Start()
    {
        Messenger.AddListener(EvtSystem.baozhaEvt, FoundCard);
        Debug.Log(" 1 time = " + Time.time);
        transform.DOMoveY(0, 2).OnComplete(() =>
        {
            Debug.Log(" 2 time = " + Time.time);
        });
    }
    void FoundCard()
    {
        Debug.Log("发现爆炸物体");
        // Ends the running sequence: its pending tween and its hide timers stop before the restart.
        effectObjs[index].effectObj.transform.DOKill();
        StopAllCoroutines();
        index = 0;
        ActEffectAll();
    }
    
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Any click or tap sends the event, which restarts the sequence from the first effect.
            Messenger.Broadcast(EvtSystem.baozhaEvt);
        }
    }

    public void ActEffect(EffectInfo ei)
    {
        Debug.Log("name=::" + ei.effectObj.name);
        float time = 0;
        time += Time.deltaTime;

        if (time >= ei.waitTime)
        {
            ei.effectObj.SetActive(true);
            float time2 = 0;
            time2 += Time.deltaTime;
            if (time2 > ei.liveTime)
            {
                ei.effectObj.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Effects run one after another: each one is turned on, turned off again after its liveTime,
    /// and the next one starts after its waitTime. The DOMoveX tween here only acts as the timer: it
    /// keeps the object at its own X.
    /// </summary>
    public void ActEffectAll()
    {
        effectObjs[index].effectObj.SetActive(true);
        StartCoroutine(WaitSetAct(effectObjs[index].liveTime, effectObjs[index].effectObj));
        effectObjs[index].effectObj.transform.DOMoveX(effectObjs[index].effectObj.transform.position.x, effectObjs[index].waitTime).OnComplete(() =>
        {

            // Stops after the last entry; an empty array fails on the first access.
            if (index < effectObjs.Length - 1)
            {
                index++;
                ActEffectAll();
            }
            else
            {
                Debug.Log(" 一次播放结束");
            }

        });

    }
    IEnumerator WaitSetAct(float t, GameObject go)
    {
        Debug.Log("<color=red>t   go  ==</color>" + t + "      " + go.name);
        yield return new WaitForSeconds(t);
        go.SetActive(false);
        Debug.Log("<color=red>t 8  go  ==</color>" + t + "      " + go.name);

    }
}
