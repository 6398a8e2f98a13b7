/*
 * The playable characters; each opens once LastLevel reaches five times its number.
 */
namespace Assets.Scripts.Common
{
	public enum PlayerTypes
	{
		Type1,
		Type2,
		Type3
	}
}
