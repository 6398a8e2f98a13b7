namespace Assets.Scripts.World
{
	using UnityEngine;

	/// <summary>
	/// Marks a piece of the road level's landscape; DesertLevelCreator only adds it.
	/// </summary>
	public class RoadBlockController : MonoBehaviour
	{
	}
}
