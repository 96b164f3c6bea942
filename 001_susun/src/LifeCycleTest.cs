/*
 * Logs each Unity lifecycle callback this component receives, tagged with its game object's name,
 * so the console shows their order.
 */
using UnityEngine;


public class LifeCycleTest : MonoBehaviour 
{
	void Awake()
	{
		Debug.Log(string.Format("Awake - {0}", this.gameObject.name));
	}
	
	void Start()
	{
		Debug.Log(string.Format("Start - {0}", this.gameObject.name));
	}
	
	void OnEnable()
	{
		Debug.Log(string.Format("OnEnable - {0}", this.gameObject.name));
	}
	
	void OnDisable()
	{
		// The disable message appears only while ServerConnectMgr.GetInstanceNotNewMake is
		// non-null; otherwise OnDisable logs nothing.
		if (ServerConnectMgr.GetInstanceNotNewMake != null )
			Debug.Log(string.Format("OnDisable - {0}", this.gameObject.name));
	}
	
	/// <summary>
	/// Unity passes true when the application pauses and false when it resumes.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		Debug.Log(string.Format("OnApplicationPause {0} - {1}", pause.ToString(), this.gameObject.name));
	}
	
	void OnApplicationQuit()
	{
		Debug.Log(string.Format("OnApplicationQuit - {0}", this.gameObject.name));
	}
	
	void OnDestroy()
	{
		Debug.Log(string.Format("OnDestroy - {0}", this.gameObject.name));
	}
}
