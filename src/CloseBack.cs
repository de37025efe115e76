/*
 * Closing a panel from its button. When a video RectTransform is assigned, it first tweens with
 * DOTween toward the lower-right screen corner while shrinking to zero over 0.5 seconds. The panel
 * is switched off in the tween's completion callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CloseBack : MonoBehaviour 
{
    public GameObject closeBtn;
    public GameObject closeUI;
    public RectTransform videoTex;
	// Use this for initialization
	void Start () 
    {
        closeBtn.GetComponent<Button>().onClick.AddListener(CloseUI);
	}
    public void CloseUI()
    {
        // Unity's object check is false when the field is unassigned or destroyed, and then the
        // panel hides at once.
        if (videoTex)
        {
            videoTex.DOAnchorPos(new Vector3(Screen.width, -Screen.height, 0), 0.5f);
            videoTex.DOScale(new Vector3(0,0,0), 0.5f).OnComplete(delegate()
            {
                closeUI.SetActive(false);
            });
        }else
        {
            closeUI.SetActive(false);
        }

    }
}
