// The player's choice, carried from the menu scene to the level.
public static class GameModeUtils {
	/// <summary>
	/// Static, so the values outlive Application.LoadLevel; tests reset them.
	/// </summary>
	public static bool is_game_mode_window_selected;
	public static int level_selection_group_loaded;
	public static int game_mode;
	}
