/*
 * Makes child particle systems and lights follow this object's x scale. Start records each child's
 * base size, emission rate, shape radius and light range in a dictionary. Every frame, Update
 * writes base times the absolute x scale back, so values never compound. The Init methods must run
 * before the scale methods, because every lookup needs a key they added.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectScale : MonoBehaviour 
{

    public ParticleSystem[] psEffects;
    public Light[] lights;
    /// <summary>
    /// Keys are the object name plus a suffix ("main", "main1", "main2", "emission", "emission1",
    /// "emission2", "shape"); lights use the bare name. Two children with the same name make Add
    /// throw in Start.
    /// </summary>
    Dictionary<string, float> dic = new Dictionary<string, float>();
    // Use this for initialization
    void Start () 
    {
        // Passing true includes inactive children, so they are recorded and scaled too.
        psEffects = GetComponentsInChildren<ParticleSystem>(true);
        lights = GetComponentsInChildren<Light>(true);
        for (int i = 0; i < psEffects.Length; i++)
        {
            InitEffectScale(psEffects[i]);
        }
        for (int i = 0; i < lights.Length; i++)
        {
            InitLightScale(lights[i]);
        }
    }

    // Update is called once per frame
    void Update () 
    {
        for (int i = 0; i < psEffects.Length; i++)
        {
            // Only the x component of the local scale is used; y and z are ignored.
            ParticleScale(psEffects[i], transform.localScale.x);
        }
        for (int i = 0; i < lights.Length; i++)
        {
            LightScale(lights[i], transform.localScale.x);
        }

	}



    /// <summary>
    /// 按不同材质粒子的比例大小属性大小
    /// </summary>
    /// <param name="ps">粒子系统的数组</param>
    /// <param name="f_scale">获取到物体的比例</param>
    public void ParticleScale(ParticleSystem ps, float f_scale)
    {
        // A mirrored scale counts as positive, e.g. -2 scales like 2.
        f_scale = f_scale < 0 ? -f_scale : f_scale;
        ParticleSystem.MainModule main = ps.main;
        if (main.startSize.mode == ParticleSystemCurveMode.TwoConstants)
        {
            // Base 0.5 and 1.0 at scale 2 become 0.5 * 2 = 1.0 and 1.0 * 2 = 2.0, always from the
            // stored base values.
            main.startSize = new ParticleSystem.MinMaxCurve(dic[ps.name+ "main1"] * f_scale, dic[ps.name + "main2"] * f_scale);
        }
        else
        {
            main.startSize = dic[ps.name + "main"] * f_scale;
        }
        ParticleSystem.EmissionModule emiss = ps.emission;
        // Depends on emission and shape being enabled exactly as they were in Start, since only
        // then were the matching keys added.
        if (emiss.enabled)
        {
            //粒子特效的选项打开
            if (emiss.rateOverTime.mode == ParticleSystemCurveMode.TwoConstants)
            {


                emiss.rateOverTime = new ParticleSystem.MinMaxCurve(dic[ps.name + "emission1"] * f_scale, dic[ps.name + "emission2"] * f_scale);
            }
            else
            {
                emiss.rateOverTime = dic[ps.name + "emission"] * f_scale;
            }
        }
        ParticleSystem.ShapeModule shapeModule = ps.shape;
        //这个控制的的是小球（），圆（）等
        if (shapeModule.enabled)
        {
            // Shape radius scales linearly, e.g. 0.3 at scale 3 gives 0.9.
            shapeModule.radius= dic[ps.name + "shape"] * f_scale;
        }
    }
    /// <summary>
    /// 初始化灯光的key和值
    /// </summary>
    /// <param name="light"></param>
    public void  InitLightScale(Light light)
    {
        Debug.Log("  debug ");
        // Records the light's range in the same dictionary, keyed by the light's name alone.
        dic.Add(light.name,light.range);
    }
    /// <summary>
    /// 设置灯光的大小
    /// </summary>
    /// <param name="light"></param>
    /// <param name="f_scale"></param>
    public void LightScale(Light light ,float f_scale)
    {
        // A base range of 10 at scale 0.5 gives 5.
        light.range= dic[light.name]*f_scale;

    }
    /// <summary>
    /// 初始化粒子的key和值
    /// </summary>
    /// <param name="ps"></param>
    public void InitEffectScale(ParticleSystem  ps)
    {
        ParticleSystem.MainModule main = ps.main;
        // Any mode other than TwoConstants is stored as a single constant, and ParticleScale later
        // writes back a single constant.
        if (main.startSize.mode == ParticleSystemCurveMode.TwoConstants)
        {
            dic.Add(ps.name+"main1",main.startSize.constantMin);
            dic.Add(ps.name + "main2", main.startSize.constantMax);
        }
        else
        {
            dic.Add(ps.name + "main", main.startSize.constant);
        }
        ParticleSystem.EmissionModule emiss = ps.emission;
        if (emiss.enabled)
        {
            //粒子特效的选项打开
            if (emiss.rateOverTime.mode == ParticleSystemCurveMode.TwoConstants)
            {
                dic.Add(ps.name+"emission1", emiss.rateOverTime.constantMin);
                dic.Add(ps.name + "emission2", emiss.rateOverTime.constantMax);


            }
            else
            {
                dic.Add(ps.name + "emission", emiss.rateOverTime.constant);
            }
        }
        ParticleSystem.ShapeModule shapeModule = ps.shape;
        //这个控制的的是小球（），圆（）等
        if (shapeModule.enabled)
        {
            dic.Add(ps.name + "shape",shapeModule.radius);
        }

    }
}
