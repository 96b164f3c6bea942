/*
 * Deactivates its GameObject at Start unless the CanvasScaler's canvas extends more than 2 units
 * past the reference resolution along the axis chosen by SetMode.
 */
using UnityEngine;
using UnityEngine.UI;

public class BgExController : MonoBehaviour {

	private enum ExMode{
		vertical,
		horizontal,
	}

	[SerializeField]
	private ExMode SetMode = ExMode.horizontal;

	// Use this for initialization
	void Start (){

		CanvasScaler CS = FindObjectOfType<CanvasScaler>();
		RectTransform RT = (RectTransform)CS.transform;
		if(SetMode == ExMode.horizontal){
			if(RT.sizeDelta.x <= CS.referenceResolution.x + 2f){
				this.gameObject.SetActive(false);
			}
		}else if(SetMode == ExMode.vertical){
			if(RT.sizeDelta.y <= CS.referenceResolution.y + 2f){
				this.gameObject.SetActive(false);
			}
		}
	}
}
