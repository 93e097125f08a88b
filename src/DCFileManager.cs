using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Binary save files under Application.persistentDataPath, one DCFileData per file, named as
/// given. Files read with readFileBodyT stay cached (by full path), so the object handed out is
/// the one writeCacheFile saves later.
/// </summary>
public static class DCFileManager
{
	static Dictionary<string, DCFileData> cache = new Dictionary<string, DCFileData>();

	static string GetPath(string fileName)
	{
		return Path.Combine(Application.persistentDataPath, fileName);
	}

	/// <summary>
	/// The body of the cached file, read from disk the first time. With no file yet, a new T is
	/// made and cached (it is written by the first writeCacheFile).
	/// </summary>
	public static T readFileBodyT<T>(string fileName) where T : new()
	{
		DCFileData fileData = getFileData(fileName);
		if (!(fileData.fileBody is T))
			fileData.fileBody = new T();
		return (T)fileData.fileBody;
	}

	/// <summary>
	/// The cached DCFileData of the file, loaded (or made empty) when not cached yet. Setting its
	/// FileBody changes what writeCacheFile saves.
	/// </summary>
	public static DCFileData getFileData(string fileName)
	{
		DCFileData fileData;
		if (!cache.TryGetValue(GetPath(fileName), out fileData))
		{
			fileData = readFileData(fileName) ?? new DCFileData(fileName, null);
			cache[GetPath(fileName)] = fileData;
		}
		return fileData;
	}

	/// <summary>
	/// Saves the cached file; does nothing when the file was never read.
	/// </summary>
	public static void writeCacheFile(string fileName)
	{
		DCFileData fileData;
		if (cache.TryGetValue(GetPath(fileName), out fileData))
			writeFileData(fileName, fileData);
	}

	public static void writeFileData(string fileName, DCFileData fileData)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllBytes(GetPath(fileName), ToByteArray(fileData));

		// A cached file written this way is replaced in the cache too.
		if (cache.ContainsKey(GetPath(fileName)))
			cache[GetPath(fileName)] = fileData;
	}

	/// <summary>
	/// Null when there is no such file.
	/// </summary>
	public static DCFileData readFileData(string fileName)
	{
		string path = GetPath(fileName);
		if (!File.Exists(path))
			return null;

		return ByteArrayToObject<DCFileData>(File.ReadAllBytes(path));
	}

	public static void DeleteFileData(string fileName)
	{
		string path = GetPath(fileName);
		cache.Remove(path);
		if (File.Exists(path))
			File.Delete(path);
	}

	public static byte[] ToByteArray(object obj)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			new BinaryFormatter().Serialize(stream, obj);
			return stream.ToArray();
		}
	}

	public static T ByteArrayToObject<T>(byte[] bytes)
	{
		using (MemoryStream stream = new MemoryStream(bytes))
		{
			return (T)new BinaryFormatter().Deserialize(stream);
		}
	}
}
