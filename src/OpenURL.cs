/*
 * One button opens a fixed web page with Application.OpenURL and then closes; the other button
 * only closes. Closing destroys this whole GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenURL : MonoBehaviour 
{
    public GameObject openURLBtn;
    public GameObject closeBtn;
	// Use this for initialization
	void Start () 
    {
        openURLBtn.GetComponent<Button>().onClick.AddListener(OnOpenURL);
        closeBtn.GetComponent<Button>().onClick.AddListener(OnCloseUI);
	}
    public void OnOpenURL()
    {
        Application.OpenURL("http://www.arsample.example/app/webroot/sample/hsx.html");
        OnCloseUI();
    }
    public void OnCloseUI()
    {
        // Destroys the object instead of hiding it, so the buttons cannot be used again.
        Destroy(gameObject);
    }
}
