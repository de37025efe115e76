/*
 * Shows one of several objects for each detection of the card named cardName, using a counter
 * stored in PlayerPrefs under CardInfo.fourFoundNumber. Each find advances the counter and shows
 * the object at the counter modulo the array length. A loss hides the object at the current
 * counter.
 */
using UnityEngine;
/// <summary>
/// 多个物体识别时显示问题
/// </summary>
public class fourManger : MonoBehaviour
{
    public string cardName;
    public GameObject[] fourObj;
    void Start()
    {
        Messenger.AddListener(EvtSystem.fourAnimatorFoundEvt, FoundCardName);
        Messenger.AddListener(EvtSystem.fourAnimatorLostEvt, LostCardName);
        PlayerPrefs.SetInt(CardInfo.fourFoundNumber, -1);
        for (int i = 0; i < fourObj.Length; i++)
        {
            fourObj[i].SetActive(false);
        }
    }
    public void SetActiveObj(bool isAct)
    {
        int foundNumber = PlayerPrefs.GetInt(CardInfo.fourFoundNumber);
        if (isAct)
        {
            // Only finds advance the counter. Starting from -1 with three objects, finds show 0,
            // 1, 2, then 0 again, and a loss after the second find hides index 1.
            foundNumber += 1;
            PlayerPrefs.SetInt(CardInfo.fourFoundNumber, foundNumber);
        }
        Debug.Log("12121 ===" + foundNumber + "    " + fourObj.Length + "    " + foundNumber % fourObj.Length);
        // A counter of -1 means nothing has been found since the reset, so a loss then does
        // nothing. An empty fourObj would throw on the modulo.
        if (foundNumber >= 0)
        {
            fourObj[foundNumber % fourObj.Length].SetActive(isAct);
        }
    }
    public void FoundCardName()
    {
        string foundCardName = CameraModel.GetInstance().foundName;
        if (cardName == foundCardName)
        {
            SetActiveObj(true);
        }

    }
    public void LostCardName()
    {
        string lostCardName = CameraModel.GetInstance().lostName;
        if (cardName == lostCardName)
        {
            SetActiveObj(false);
        }
    }

}
