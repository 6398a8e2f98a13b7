/*
 * The game's sounds; each value indexes SoundManagerController.Clips in this order.
 */
namespace Assets.Scripts.Common
{
	public enum Sounds
	{
		Click,
		Coins,
		Dead,
		Finish,
		Jump,
		Slide
	}
}
