/*
 * Whether a level is stopped, running or ended; Stopped is the default.
 */
namespace Assets.Scripts.Common
{
	public enum GameState
	{
		Stopped,
		Running,
		EndLevel
	}
}
