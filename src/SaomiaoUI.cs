/*
 * Hides the scan list when its close button is clicked. The click listener is attached in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 扫描界面
/// </summary>
public class SaomiaoUI : MonoBehaviour
{
    public GameObject closeBtn;
    public GameObject saomiaoList;
    void Start()
    {
        closeBtn.GetComponent<Button>().onClick.AddListener(CloseUI);
    }
    public void CloseUI()
    {
        saomiaoList.SetActive(false);
    }
}
