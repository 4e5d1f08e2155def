public enum GameState { None, Gameing, GameOver }

/// <summary>
/// The game's shared state and the managers that register themselves here in Awake.
/// </summary>
public class GameR {
	public static GameState gameState=GameState.None;
	public static bool bSound=true;
	public static MapManager mapManager;
	public static WeaponManager weaponManager;
	public static GameManagerR gameManager;
}
