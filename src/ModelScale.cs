/*
 * Shrinks the character's spring physics at start. Every SpringCollider and SpringBone radius
 * below this object, inactive ones included, is multiplied by radiusSize once.
 */
using UnityEngine;
using UnityChan;
/// <summary>
/// 人物模型随比例缩放
/// </summary>
public class ModelScale : MonoBehaviour
{
    public  SpringCollider[] chanSC;//用来获取chan身上所有的SpringCollider
    public SpringBone[] chanSb; //用来获得chan身上所有的springbong脚本
    /// <summary>
    /// Factor applied to each radius: with 0.2, a radius of 0.1 becomes 0.02. Calling the init
    /// methods again would shrink the radius again.
    /// </summary>
    public float radiusSize=0.2f;//修改比例
    void Start()
    {
        Debug.Log(" 456  ");
        chanSC = GetComponentsInChildren<SpringCollider>(true);
        chanSb = GetComponentsInChildren<SpringBone>(true);
        for(int i=0;i<chanSC.Length;i++)
        {
            InitColliderSize(chanSC[i]);
        }
         for(int i=0;i<chanSb.Length;i++)
        {
            InitBoneSize(chanSb[i]);
        }
    }
    //模型变小
    public void InitColliderSize(SpringCollider sc)
    {
        Debug.Log("1 name="+sc.name+"   "+sc.radius);
        sc.radius *=radiusSize;
        Debug.Log("2 name="+sc.name+"   "+sc.radius);
    }
     public void InitBoneSize(SpringBone sc)
    {
        Debug.Log("1 name="+sc.name+"   "+sc.radius);
        sc.radius *=radiusSize;
        Debug.Log("2 name="+sc.name+"   "+sc.radius);
    }
}
