/*
 * Text component that shows a string looked up by key from the table manager, with optional format
 * arguments, or free text when localization is ignored. Start copies the inspector key in and, if
 * the tables are not loaded yet, polls each frame in a coroutine before formatting and showing.
 * The raw template, the formatted result and the free text are kept in separate fields, and the
 * stored argument list is reapplied whenever the key is looked up again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocalizeText : Text
{
	[SerializeField, Tooltip("설정된 현지화 문자열을 무시하고 자유입력이 가능한 상태를 설정하는 맴버변수입니다.\r\n설정 : 자유 편집, 해제 : 현지화 설정 고정")]
	bool ignoreLocalizedText = false;
	public bool IgnoreLocalization_InspectorSetting { get { return ignoreLocalizedText; } }
	/// <summary>
	/// Setting true shows the saved free text; setting false shows the last formatted string again
	/// without a new table lookup.
	/// </summary>
	public bool ignoreLocalization
	{
		get { return ignoreLocalizedText; }
		set
		{
			ignoreLocalizedText = value;

			if (ignoreLocalizedText == true)
			{
				base.text = forcedInputTextString;
            }
            else
            {
            	SetLocalizedText();
			}
		}
	}

	[Tooltip("현지화 문자열을 설정하기 위한 인식값입니다.")]
	[SerializeField] string localizationKeyValue = string.Empty;
	public string LocalizationKey_InspectorSetting { get { return localizationKeyValue; } set { localizationKeyValue = value; } }

	string localizationKey_ = string.Empty;
	public string LocalizationKey
	{
		get { return localizationKey_; }
		set
		{
			// While localization is ignored, the key cannot change.
			if (ignoreLocalization == true)
				return;

			localizationKey_ = value;
		}
	}

	TableDataMgr tableMgrInst_;
	/// <summary>
	/// Fetches TableDataMgr.Instance on first use and caches it.
	/// </summary>
	TableDataMgr tableMgrInst
	{
		get
		{
			if (null == tableMgrInst_)
			{
				tableMgrInst_ = TableDataMgr.Instance;
			}

			return tableMgrInst_;
		}
	}

	string localizedTextString = string.Empty;
	string formattedLocalizedTextString = string.Empty;
	string forcedInputTextString = string.Empty;

	/// <summary>
	/// Assignments are kept only while localization is ignored; otherwise they are dropped and the
	/// localized text stays.
	/// </summary>
	public override string text
	{
		get
		{
			return base.text;
		}
		set
		{
			if (ignoreLocalization == true)
			{
				forcedInputTextString = value;
				base.text = forcedInputTextString;
			}
		}
	}

	/// <summary>
	/// Arguments reused by OnChangeLocalizedText each time the key is looked up again.
	/// </summary>
	List<object> argsList = new List<object>();

	public override void LayoutComplete()
	{
		base.LayoutComplete();
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		if (Application.isPlaying == true)
		{
			// The first enable comes before Start copies the key, so this lookup finds an empty
			// key and changes nothing. When localization is ignored, the call returns at once and
			// the serialized text survives until Start saves it.
			SetLocalizationKey(LocalizationKey);
		}
	}

	protected override void Start()
	{
		base.Start();

		forcedInputTextString = text;
		LocalizationKey = LocalizationKey_InspectorSetting;
        if (tableMgrInst.isTableDataLoaded == true)
        {
            OnChangeLocalizedText();
            if (ignoreLocalization == false)
            {
                SetLocalizedText();
            }
        }
        else
        {
            StartCoroutine(CheckTableDataLoaded());
        }
    }

	IEnumerator CheckTableDataLoaded()
	{
		while (tableMgrInst.isTableDataLoaded == false)
		{
			yield return null;
		}

		OnChangeLocalizedText();
		if (ignoreLocalization == false)
		{
			SetLocalizedText();
		}
	}

	/// <summary>
	/// Leaves both stored strings unchanged when contents are not loaded, the key is empty or the
	/// key is unknown. Otherwise it formats with the stored arguments, e.g. template "{0} of {1}"
	/// with [3, 5] gives "3 of 5". string.Format throws FormatException if the template asks for
	/// more arguments than are stored.
	/// </summary>
	void OnChangeLocalizedText()
	{
		if (tableMgrInst.IsLocalizationTextContentsLoaded == false)
			return;
		if (LocalizationKey.Equals(string.Empty) == true)
		{
			return;
        }
		if (tableMgrInst.ContainsLocalizationKey(LocalizationKey) == false)
		{
			return;
		}

		localizedTextString = tableMgrInst.GetLocalizedText(LocalizationKey);
		if (argsList.Count == 1)
		{
			formattedLocalizedTextString = string.Format(localizedTextString, argsList[0]);
		}
		else if (argsList.Count > 1)
		{
			object[] arrayArgs = new object[argsList.Count];
			for (int i = 0; i < argsList.Count; i++)
			{
				arrayArgs[i] = argsList[i];
			}
			formattedLocalizedTextString = string.Format(localizedTextString, arrayArgs);
		}
		else
		{
			formattedLocalizedTextString = localizedTextString;
		}
	}

	void SetLocalizedText()
	{
		base.text = formattedLocalizedTextString;
	}

	/// <summary>
	/// Shows the raw template with any placeholders unfilled.
	/// </summary>
	public void ForcedSetLocalizedText()
	{
		formattedLocalizedTextString = localizedTextString;
		SetLocalizedText();
	}

	/// <summary>
	/// Shown until the next lookup overwrites the formatted string.
	/// </summary>
	public void ForcedSetLocalizedText(string _value)
	{
		formattedLocalizedTextString = _value;
		SetLocalizedText();
	}

	public string GetLocalizedText()
	{
		return localizedTextString;
	}

	/// <summary>
	/// The stored argument list is not cleared, so earlier arguments also format the new key's
	/// template.
	/// </summary>
	public void SetLocalizationKey(string _LocalizationKey)
	{
		if (ignoreLocalization == true)
			return;

		LocalizationKey = _LocalizationKey;
		OnChangeLocalizedText();
		SetLocalizedText();
	}

	public void SetLocalizationKeyWithArguments(string _LocalizationKey, params object[] _args)
	{
		if (ignoreLocalization == true)
			return;

		LocalizationKey = _LocalizationKey;
		argsList.Clear();
		for (int i = 0; i < _args.Length; i++)
		{
			argsList.Add(_args[i]);
		}
		OnChangeLocalizedText();

		// If there is no template yet, the arguments stored above are applied by
		// OnChangeLocalizedText once the table loads.
		if (localizedTextString.Equals(string.Empty) == true)
		{
			GOSLog.LogWarning("SetLocalizedTextArguments :: LocalizedTextString is empty");
		}
		else
		{
			// Arguments passed here are also stored in argsList for later reformatting.
			formattedLocalizedTextString = string.Format(localizedTextString, _args);
			SetLocalizedText();
		}
	}

	public void SetLocalizedTextArguments(params object[] _args)
	{
		if(ignoreLocalization == true)
        {
			GOSLog.LogError("SetLocalizedTextArguments :: Ignore Localization mode activated.");
			return;
        }
		if(localizedTextString.Equals(string.Empty) == true)
        {
			argsList.Clear();
			for (int i = 0; i < _args.Length; i++)
			{
				argsList.Add(_args[i]);
			}
			GOSLog.LogWarning("SetLocalizedTextArguments :: LocalizedTextString is empty");
			return;
		}

		// These arguments are not stored, so a later lookup, for example on the next enable,
		// formats with the older argsList instead.
		formattedLocalizedTextString = string.Format(localizedTextString, _args);
		SetLocalizedText();
	}
}
