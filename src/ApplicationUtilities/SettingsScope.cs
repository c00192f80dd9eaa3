namespace Agilent.TMFramework.Connectivity.ApplicationUtilities
{
	/// <summary>
	/// Where a setting is kept. User and UserLevel name the one per-user scope.
	/// </summary>
	public enum SettingsScope
	{
		User,
		UserLevel = User,
	}
}
