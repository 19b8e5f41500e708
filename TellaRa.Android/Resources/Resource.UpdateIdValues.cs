/*
 * Refreshes Android resource ID values once, before the Resource class is first used.
 */
#region Designer generated code
namespace TellaRa.Droid 
{
	public partial class Resource 
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
	}
}
#endregion
