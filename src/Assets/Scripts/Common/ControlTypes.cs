/*
 * The control schemes a player picks, saved in settings by number.
 */
namespace Assets.Scripts.Common
{
	public enum ControlTypes
	{
		Swipes,
		Buttons,
		Tilt
	}
}
