using DG.Tweening;
using UnityEngine;

/// <summary>
/// 移动和缩放工具
/// </summary>
public class BTool
{
    //在 time 秒内移动到本地坐标 target
    public static void Move(Transform trans, Vector3 target, float time)
    {
        trans.DOLocalMove(target, time);
    }

    //在 time 秒内缩放到 target
    public static void Scale(Transform trans, Vector3 target, float time)
    {
        trans.DOScale(target, time);
    }
}
