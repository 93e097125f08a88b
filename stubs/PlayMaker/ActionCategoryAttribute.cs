// Stand-in for PlayMaker's HutongGames.PlayMaker.ActionCategoryAttribute (PlayMaker not available here): the editor's action menu group.
using System;

namespace HutongGames.PlayMaker
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(string category)
		{
		}
	}
}
