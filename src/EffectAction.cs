/*
 * Plays the DOTweenPath on this object each time it is enabled and logs when the path completes.
 * Disabling rewinds the path to its start, so the next enable replays it from the beginning.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class EffectAction : MonoBehaviour
{
    void OnEnable()
    {
        Debug.Log("kaishi");
        DOTweenPath dt = gameObject.transform.GetComponent<DOTweenPath>();
        dt.DOPlay();
        dt.onComplete.AddListener(() =>
        {
            Debug.Log("    完成    ");
        });
    }
    void Start()
    {

    }
    void OnDisable()
    {
        Debug.Log("  jiehsu");
        transform.GetComponent<DOTweenPath>().DORewind();
    }
    void Update()
    {

    }
}
