namespace obmevelManager
{
	//A service's Start value in the registry; Error when the key or the value is missing.
	public enum ServiceStart
	{
		Error = -1,
		Boot = 0,
		System = 1,
		Automatic = 2,
		Manual = 3,
		Disabled = 4
	}
}
