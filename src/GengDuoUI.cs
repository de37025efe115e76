/*
 * Two info panels are hidden at start, and each one is opened by its own button. Nothing in this
 * class closes them again.
 */
using UnityEngine;
using UnityEngine.UI;

public class GengDuoUI : MonoBehaviour 
{

    public GameObject guanyuBtn;
    public GameObject shangwuBtn;
    public GameObject guanyuUI;
    public GameObject shangwuUI;

	// Use this for initialization
	void Start () 
    {
        guanyuUI.SetActive(false);
        shangwuUI.SetActive(false);
        guanyuBtn.GetComponent<Button>().onClick.AddListener(OpenGuanYUFun);
        shangwuBtn.GetComponent<Button>().onClick.AddListener(OpenShangWuFun);
	}
    public void OpenGuanYUFun()
    {
        guanyuUI.SetActive(true);
    }
    public void OpenShangWuFun()
    {
        shangwuUI.SetActive(true);
    }
}
