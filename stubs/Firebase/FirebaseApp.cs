// Stand-in for the Firebase SDK's app object and its editor database-URL setting (Firebase, Firebase.Unity.Editor); the URL is never contacted.
namespace Firebase
{
	public class FirebaseApp
	{
		private static FirebaseApp defaultInstance;

		public static FirebaseApp DefaultInstance
		{
			get
			{
				if (defaultInstance == null)
					defaultInstance = new FirebaseApp();
				return defaultInstance;
			}
		}
	}
}

namespace Firebase.Unity.Editor
{
	public static class FirebaseEditorExtensions
	{
		public static void SetEditorDatabaseUrl(this FirebaseApp app, string databaseUrl)
		{
		}
	}
}
