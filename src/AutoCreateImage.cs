/*
 * Pressing A walks every trackable that Vuforia's state manager knows about and turns it into a
 * displayable target. Each one gets a renamed GameObject, DefaultTrackableEventHandler and
 * TurnOffBehaviour components, and a small quad child. LoadDataSet is a separate path: it loads a
 * named data set, stops the object tracker, activates the set and restarts the tracker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vuforia;

public class AutoCreateImage : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            // Each press runs the whole setup again, so every extra press adds another pair of
            // components and another quad to each trackable.
            ConfigTrackable();
        }
    }

    /// <summary>
    /// 加载xml数据
    /// </summary>
    /// <param name="dataSetName"></param>
    public void LoadDataSet(string dataSetName)
    {
        // 从追踪管理器获取到追踪器。
        ObjectTracker objectTracker = TrackerManager.Instance.GetTracker<ObjectTracker>();

        // 使用对象跟踪器创建一个数据集实例。
        DataSet dataSet = objectTracker.CreateDataSet();

        // 加载指定名称的数据集。
        if (dataSet.Load(dataSetName))
        {
            // 在我们激活数据集之前，我们首先关闭追踪器。通常我们应该是在空闲的界面。
            objectTracker.Stop();

            // 激活我们的数据集
            objectTracker.ActivateDataSet(dataSet);

            // 我们准备开始跟踪目标。
            objectTracker.Start();
        }
    }

    public void ConfigTrackable()
    {
        IEnumerable<TrackableBehaviour> trackableBehaviours = TrackerManager.Instance.GetStateManager().GetTrackableBehaviours();
        foreach (var trackableBehaviour in trackableBehaviours)
        {
            Debug.Log("            88888888888888888    ");
            // The name is built from TrackableName rather than the current object name, so a
            // trackable "cat" stays "Picturecat" however often this runs.
            trackableBehaviour.gameObject.name = "Picture" + trackableBehaviour.TrackableName;
            trackableBehaviour.gameObject.AddComponent<DefaultTrackableEventHandler>();
            trackableBehaviour.gameObject.AddComponent<TurnOffBehaviour>();

            // The quad's local position and rotation are reset after parenting, so it sits flat on
            // the target's origin.
            GameObject quad = GameObject.CreatePrimitive(PrimitiveType.Quad);
            //设置父物体
            quad.transform.parent = trackableBehaviour.gameObject.transform;
            //本地位置
            quad.transform.localPosition = Vector3.zero;
            //本地旋转
            quad.transform.localRotation = Quaternion.identity;

            // A tenth of a unit on each axis.
            quad.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            quad.gameObject.SetActive(true);
        }
    }




}
