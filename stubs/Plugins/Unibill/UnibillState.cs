// Stand-in for Unibill's UnibillState (the result onBillerReady reports); not the library.
public enum UnibillState
{
	SUCCESS
}
