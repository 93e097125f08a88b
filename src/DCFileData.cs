using System;

/// <summary>
/// What DCFileManager saves in one file: a name and the saved object. The body's own class must
/// be [Serializable]; fields marked [NonSerialized] (listeners) are not saved.
/// </summary>
[Serializable]
public class DCFileData
{
	public string name;
	public object fileBody;

	public DCFileData(string name, object fileBody)
	{
		this.name = name;
		this.fileBody = fileBody;
	}

	public object FileBody
	{
		get { return fileBody; }
		set { fileBody = value; }
	}
}
