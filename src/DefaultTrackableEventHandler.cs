using UnityEngine;
using Vuforia;

/// <summary>
/// 识别回调：卡片找到或丢失时通知 CameraModel 和 FoundOrLost
/// </summary>
public class DefaultTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    protected TrackableBehaviour mTrackableBehaviour;

    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        // Without a TrackableBehaviour on this object, the handler never registers and gets no
        // callbacks.
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
    {
        string cardName = mTrackableBehaviour.TrackableName;
        if (newStatus == TrackableBehaviour.Status.TRACKED)
        {
            CameraModel.GetInstance().FoundCardName(cardName);
            if (FoundOrLost.GetInstance())
            {
                FoundOrLost.GetInstance().FoundGame(cardName);
            }
        }
        else if (previousStatus == TrackableBehaviour.Status.TRACKED)
        {
            CameraModel.GetInstance().LostCardName(cardName);
            if (FoundOrLost.GetInstance())
            {
                FoundOrLost.GetInstance().LostGame(cardName);
            }
        }
    }
}
