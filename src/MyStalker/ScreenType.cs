namespace MyStalker
{
	/// <summary>
	/// Menu ids for UIController.OpenScreen. Only the ids the scripts name are listed; the others
	/// are 1 story list, 2 main-character profile and 4 shop.
	/// </summary>
	public enum ScreenType
	{
		Book = 0,		// collection
		BookEnemy = 3	// enemy profile
	}
}
