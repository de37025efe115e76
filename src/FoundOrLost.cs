/*
 * Shows or hides its own GameObject when a found or lost card name matches cardName. The static
 * instance is set in Awake, so the last one to wake is returned.
 */
using UnityEngine;

public class FoundOrLost : MonoBehaviour 
{
    public static FoundOrLost instance;

    public static FoundOrLost GetInstance()
    {
        return instance;
    }
    /// <summary>
    /// 派对对象名称
    /// </summary>
    public string cardName;

    public string foundName=string.Empty;

    public void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () 
    {

	}
    /// <summary>
    /// 识别成功执行方法
    /// </summary>
    /// <param name="name"></param>
   public void FoundGame(string name)
    {
        Debug.Log("<color=red>:::::::::::::</color>");
        // Stored on every call, even when the name does not match.
        foundName = name;
        if (cardName == name)
        {
            gameObject.SetActive(true);
        }
    }

    public void LostGame(string name)
    {
        // Only a matching name hides the object; other names leave it as it is.
        if (cardName == name)
        {
            gameObject.SetActive(false);
        }
    }
}
