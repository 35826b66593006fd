// Stand-in for Xamarin.Android's Android.Runtime.ResourceIdManager: on the desktop there are no
// resource ids of a library to rebase onto an app's, so there is nothing to update.
namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		public static void UpdateIdValues() { }
	}
}
