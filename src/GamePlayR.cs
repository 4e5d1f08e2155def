/// <summary>
/// The play scene's resources, registered by GameRes and GameSoundResPlayR in Awake.
/// </summary>
public class GamePlayR {
	public static GameRes gameRes;
	public static GameSoundResPlayR gameSoundResPlay;
}
