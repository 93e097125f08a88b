/*
 * Wraps native iOS iCloud functions bound through DllImport("__Internal"), and skips every native
 * call when running in the editor. One component, created lazily on its own GameObject, holds the
 * handler given to LoadCloud. SetLog later passes that handler a received string and whether the
 * string is non-empty. Nothing in this class calls SetLog or GetStringIOS itself.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

public class ICloudManager : MonoBehaviour
{
	#region sington
	private static ICloudManager _instance;

	[DllImport("__Internal")]
	private static extern void iCloudInit();
	[DllImport("__Internal")]
	private static extern void iCloudSaveData(string strMessage);
	[DllImport("__Internal")]
	private static extern void iCloudLadData();

	private Action<string,bool> selectAction;

	[DllImport("__Internal")]
	private static extern void setString(string key, string msg);

	[DllImport("__Internal")]
	private static extern void getString(string key);

	public static ICloudManager GetInstance()
	{
		// The component is created on the first request, and later calls return that same
		// instance.
		if(_instance == null)
		{
			_instance = new GameObject("ICloudManager").AddComponent<ICloudManager>();
		}
		return _instance;
	}
	#endregion
	
	#region init
	void Awake()
	{
	}
	public void InitCloud()
	{
		Debug.Log("InitCloud");
		if (!Application.isEditor)
		{
			iCloudInit();
		}
	}
	#endregion
	
	#region save
	public void SaveCloud(string strMessage)
	{
		Debug.Log("UnityLog1");
		if (!Application.isEditor)
		{
			iCloudSaveData(strMessage);
		}
	}
	#endregion
	
	#region load
	public void LoadCloud(Action<string,bool> handler = null)
	{
		Debug.Log("UnityLog1");
		// This replaces any earlier handler, so only the latest LoadCloud caller is notified by
		// SetLog.
		selectAction = handler;
		if (!Application.isEditor)
		{
			iCloudLadData();
		}
	}
	#endregion


	public void SetString(string key, string msg)
	{
		if (!Application.isEditor)
		{
			setString (key, msg);
		}
	}

	public void GetString(string key)
	{
		if (!Application.isEditor)
		{
			getString(key);
		}
	}
	#region log
	public void SetLog(string _strLog)
	{
		Debug.Log("Set UnityLog : "+_strLog);

		// isLog is true only for a non-null, non-empty string, so "" reaches the handler as ("",
		// false).
		bool isLog = false;
		
		if(string.IsNullOrEmpty(_strLog))
		{

		}
		else
		{
			isLog = true;
		}

		if(selectAction != null)
		{
			selectAction( _strLog, isLog);
		}
	}

	public void GetStringIOS(string _msg)
	{
		Debug.Log("Set UnityLog : "+_msg);
	}
	#endregion
}
