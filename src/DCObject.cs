using UnityEngine;

/// <summary>
/// Base of the screens and objects that GameObjectProvider and PrefabProvider start up. Startup
/// receives the argument of the call that showed the object; Quit and Kill are how the providers
/// close it. The three actions are fired by DCActionInAnim from animation events.
/// </summary>
public class DCObject : MonoBehaviour {

	public DCAction OnActionStart;
	public DCAction OnActionImpact;
	public DCAction OnActionEnd;

	public virtual void Startup(object arg) {
		if (!gameObject.activeSelf)
			gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows obj and hands arg to each of its DCObjects; both providers start what they show so.
	/// </summary>
	public static GameObject StartupAll(GameObject obj, object arg) {
		obj.SetActive(true);

		DCObject[] dcObjects = obj.GetComponents<DCObject>();
		for (int i = 0; i < dcObjects.Length; i++) {
			dcObjects[i].Startup(arg);
		}
		return obj;
	}

	/// <summary>
	/// A message from an animation event is passed on by name to the components of this object.
	/// </summary>
	public virtual void Message(string msg) {
		if (string.IsNullOrEmpty(msg))
			return;

		gameObject.SendMessage(msg, SendMessageOptions.DontRequireReceiver);
	}

	// Closing keeps the object for a later Startup.
	public virtual void Quit() {
		gameObject.SetActive(false);
	}

	// Removing destroys the object.
	public virtual void Kill() {
		Destroy(gameObject);
	}
}
