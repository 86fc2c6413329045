// The languages a text table can hold, one column each (named by these values) in Resources/Text/<sheet>.txt.
public enum LanguageCode
{
	EN,		// English
	EN_UK,	// British English (no column shipped)
	FR,		// French
}
