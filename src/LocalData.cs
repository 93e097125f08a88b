using System;

/// <summary>
/// One entry of AppData's locale table, found by its code with AppData.GetLocalData.
/// </summary>
[Serializable]
public class LocalData
{
	public string localCode;
}
