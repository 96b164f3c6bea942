/*
 * Draws a string as a row of sprite images, laid out and sized by the required
 * HorizontalLayoutGroup and ContentSizeFitter. Digits map to numberSprites by value, and other
 * characters map to stringSprites by key. Image objects are recycled through a hidden pool child
 * instead of being destroyed. Text set before Start is only stored in curText and is drawn once
 * Start runs. Optional left and right icons keep their places around the drawn characters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(HorizontalLayoutGroup), typeof(ContentSizeFitter))]
public class ImgNumFont_Mgr : MonoBehaviour
{
	[SerializeField] HorizontalLayoutGroup horiLayout;
	[SerializeField] ContentSizeFitter contentFitter;

	[SerializeField] Sprite[] numberSprites;

	[SerializeField] List<StringKeyMap> stringSprites;

	[SerializeField] GameObject leftIcon;
	[SerializeField] GameObject leftIconAddSpace;
	[SerializeField] GameObject rightIcon;
	[SerializeField] GameObject rightIconAddSpace;

	[SerializeField] GameObject imgPrefab;
	[SerializeField] Transform Trans_PoolObject;

	[SerializeField] Color32 SetColor = new Color32(255, 255, 255, 255);

	bool isStart;

	[SerializeField] string curText = string.Empty;

	void Awake()
	{
		// Without an assigned pool, an inactive child is created, so images parked there are
		// neither drawn nor included in the layout.
		if (Trans_PoolObject == null)
		{
			GameObject trans_PoolObject = new GameObject("PoolObject");
			Trans_PoolObject = trans_PoolObject.AddComponent<RectTransform>();
			Trans_PoolObject.SetParent(transform, false);
			Trans_PoolObject.gameObject.SetActive(false);
		}

		// The fallback prefab is a bare Image placed inside the pool.
		if (imgPrefab == null)
		{
			imgPrefab = new GameObject("imgPrefab");
			imgPrefab.AddComponent<RectTransform>();
			imgPrefab.AddComponent<Image>();
			imgPrefab.transform.SetParent(Trans_PoolObject, false);
		}

		horiLayout = GetComponent<HorizontalLayoutGroup>();
		horiLayout.childAlignment = TextAnchor.MiddleCenter;
		horiLayout.childForceExpandWidth = false;
		horiLayout.childForceExpandHeight = false;
		contentFitter = GetComponent<ContentSizeFitter>();
		contentFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
		contentFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
	}

	// Use this for initialization
	void Start()
	{
		isStart = true;

		if (!string.IsNullOrEmpty(curText))
		{
			SetStringImage(curText);
		}
	}

	public void SetSpace(int _space)
	{
		horiLayout.spacing = _space;
	}

	public void SetStringImage(string _setText)
	{
		curText = _setText;

		if (!isStart)
		{
			return;
		}

		// Remove the current image
		for (int i = transform.childCount - 1; i >= 0; --i)
		{
			// Except for pool objects and leftIcon
			if (transform.GetChild(i).Equals(Trans_PoolObject)
			 || (leftIcon != null && transform.GetChild(i).gameObject.Equals(leftIcon))
			 || (leftIconAddSpace != null && transform.GetChild(i).gameObject.Equals(leftIconAddSpace))
			 || (rightIcon != null && transform.GetChild(i).gameObject.Equals(rightIcon))
			 || (rightIconAddSpace != null && transform.GetChild(i).gameObject.Equals(rightIconAddSpace))
			 )
			{
				continue;
			}

			// Runs backwards because reparenting removes the child. Right icons stay and are moved
			// after the digits, with rightIconAddSpace before rightIcon.
			transform.GetChild(i).SetParent(Trans_PoolObject, false);
		}

		// Converting text to image
		int number = 0;
		// Each character is handled on its own: "12K" shows numberSprites[1], then
		// numberSprites[2], then the sprite keyed "K". A character with no sprite, or a digit
		// beyond the length of numberSprites, is skipped without leaving a gap.
		for (int i = 0, len = _setText.Length; i < len; ++i)
		{
			Sprite imgNum = null;
			if (int.TryParse(_setText.Substring(i, 1), out number))
			{
				if (numberSprites.Length > number)
				{
					imgNum = numberSprites[number];
				}
			}
			else
			{
				imgNum = GetStringSpriteFromKey(_setText.Substring(i, 1));
			}

			if (imgNum != null)
			{
				GameObject numObject = GetImgObject();
				numObject.GetComponent<Image>().sprite = imgNum;
				numObject.GetComponent<Image>().color = SetColor;
				// Reparenting appends to the end, so images follow the input order after any left
				// icons.
				numObject.transform.SetParent(transform, false);
			}
		}

		// Change the order of icons
		if (rightIconAddSpace != null)
		{
			// Moving each right icon to the end in turn leaves rightIconAddSpace just before
			// rightIcon at the end of the row.
			rightIconAddSpace.transform.SetParent(transform, false);
			rightIconAddSpace.transform.SetAsLastSibling();
		}
		if (rightIcon != null)
		{
			rightIcon.transform.SetParent(transform, false);
			rightIcon.transform.SetAsLastSibling();
		}
	}

	public void ChangeColor(Color32 _setColor)
	{
		// Recolours every child that has an Image, icons included, but leaves SetColor unchanged,
		// so the next SetStringImage draws in SetColor again.
		for (int i = transform.childCount - 1; i >= 0; --i)
		{
			Image img = transform.GetChild(i).GetComponent<Image>();
			if (img != null)
			{
				img.color = _setColor;
			}
		}
	}

	#region [Private]
	Sprite GetStringSpriteFromKey(string _keyString)
	{
		if (string.IsNullOrEmpty(_keyString)) return null;
		if (stringSprites == null) return null;

		// When keys repeat, the first matching entry wins.
		StringKeyMap currentMap = stringSprites.Find(x => x.keyString == _keyString);
		if (currentMap == null) return null;

		return currentMap.valueSprite;
	}

	GameObject GetImgObject()
	{
		// Hands out the pool's first child when there is one, and instantiates imgPrefab only once
		// the pool is empty.
		if (Trans_PoolObject.transform.childCount == 0)
		{
			return Instantiate(imgPrefab);
		}
		return Trans_PoolObject.GetChild(0).gameObject;
	}

	public string GetImageString()
	{
		return curText;
	}

	[System.Serializable]
	sealed class StringKeyMap
	{
		public Sprite valueSprite;
		public string keyString = string.Empty;
	}
	#endregion [Private]
}
