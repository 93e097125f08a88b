using System.Collections;
using UnityEngine;

namespace DCTools.Anim
{
	/// <summary>
	/// Dialog base. Closing plays the close animation (when there is one) and after closeTime,
	/// counted in real time so it also works while the game is paused, either hides the dialog
	/// (quit) or destroys it (kill). isQuit and isKill are set while the close is under way, so the
	/// dialog's buttons can ignore further presses.
	/// </summary>
	public class DCAnimateClose : DCObject
	{
		public Animation anim;
		public string openAnimName;
		public string closeAnimName;
		public float closeTime = 0.2f;

		[HideInInspector]
		public bool isQuit;
		[HideInInspector]
		public bool isKill;

		private Coroutine closing;

		public override void Startup(object arg)
		{
			// A startup during a close cancels it.
			if (closing != null)
			{
				StopCoroutine(closing);
				closing = null;
			}
			isQuit = false;
			isKill = false;

			base.Startup(arg);

			PlayAnim(openAnimName);
		}

		public override void Quit()
		{
			if (isQuit || isKill)
				return;

			if (!gameObject.activeInHierarchy || closeTime <= 0)
			{
				gameObject.SetActive(false);
				return;
			}

			isQuit = true;
			PlayAnim(closeAnimName);
			closing = StartCoroutine(CloseAfter(false));
		}

		public override void Kill()
		{
			if (isKill)
				return;

			if (closing != null)
			{
				StopCoroutine(closing);
				closing = null;
			}

			isKill = true;

			if (!gameObject.activeInHierarchy || closeTime <= 0)
			{
				Destroy(gameObject);
				return;
			}

			PlayAnim(closeAnimName);
			closing = StartCoroutine(CloseAfter(true));
		}

		IEnumerator CloseAfter(bool kill)
		{
			yield return new WaitForSecondsRealtime(closeTime);

			closing = null;

			if (kill)
			{
				Destroy(gameObject);
			}
			else
			{
				isQuit = false;
				gameObject.SetActive(false);
			}
		}

		void PlayAnim(string animName)
		{
			if (anim == null || string.IsNullOrEmpty(animName))
				return;

			anim.Play(animName);
		}
	}
}
