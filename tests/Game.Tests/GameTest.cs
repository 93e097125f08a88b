using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Firebase.Database;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the app afresh (Scenes.Restart) on an empty save folder, as a first launch would,
/// with the outside services (which outlive the app) as a new device finds them: signed out, an empty database.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
		FirebaseDatabase.DefaultInstance.RootReference.UpdateChildrenAsync(new Dictionary<string, object> { { "/", null } });
		Scenes.Restart();
	}

	public void Dispose()
	{
		Assert.Empty(Engine.Exceptions);
		Scenes.Restart();
		Directory.Delete(dataPath, true);
	}

	protected static T Make<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	protected static UserData User { get { return DataClass.Instance.userData; } }

	protected static List<string> Events { get { return GameControl.Instance.fsm.sentEvents; } }

	/// <summary>Gives the tab (a new one when none is given) its count of hidden pages.</summary>
	protected static DCTab Tabs(int count, DCTab tab = null)
	{
		if (tab == null) tab = Make<DCTab>("tab");
		tab.tabs = Enumerable.Range(0, count).Select(i => { GameObject t = Scenes.Child(tab.gameObject, "tab" + i); t.SetActive(false); return t; }).ToArray();
		return tab;
	}

	protected static int Shown(DCTab tab) { return Array.FindIndex(tab.tabs, t => t.activeSelf); }

	/// <summary>The dialog (or screen) of this type shown last.</summary>
	protected static T Open<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType<T>().LastOrDefault(c => c.gameObject.activeInHierarchy);
	}

	/// <summary>The dialog of this type shown last, answered with the choice; returns once its close has played.</summary>
	protected static void Answer<T>(int choice) where T : Component
	{
		T dlg = Open<T>();
		dlg.SendMessage("ButtonActSelect", choice);
		Assert.True(Engine.RunUntil(() => dlg == null || !dlg.gameObject.activeInHierarchy, 100));
	}

	/// <summary>The toasts the toaster holds, queued or shown.</summary>
	protected static string[] Toasts()
	{
		return ToasterMessage.Instance.GetComponentsInChildren<Text>(true).Select(t => t.text).Where(t => !string.IsNullOrEmpty(t)).ToArray();
	}
}
