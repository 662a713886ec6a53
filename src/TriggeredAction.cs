/// <summary>
/// Values GameManager stores as its triggered action; buttons set and read them.
/// </summary>
public enum TriggeredAction {
	Game_PreStart,
	Game_Paused,
	Hint_Activated
	}
