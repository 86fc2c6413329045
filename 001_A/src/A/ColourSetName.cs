namespace A
{
	// Names a theme's label colour set; the value indexes ThemeSet.colourSets. Null: no colour set.
	public enum ColourSetName
	{
		Null = -1,
	}
}
