namespace Assets.Scripts.World
{
	using UnityEngine;

	/// <summary>
	/// The kind of a way piece: the way it runs and the turn or climb it makes.
	/// </summary>
	public enum Direction
	{
		Forward,
		ForwardToLeft,
		ForwardToRight,
		LeftToForward,
		RightToForward,
		LeftHorizontal,
		RightHorizontal,
		ForwardUp,
		LeftUp,
		RightUp
	}

	public static class DirectionExtensions
	{
		/// <summary>
		/// The world direction a piece leads the runner on: for a turn, the way out of it.
		/// </summary>
		public static Vector3 GetForward(this Direction direction)
		{
			switch (direction)
			{
				case Direction.ForwardToLeft:
				case Direction.LeftHorizontal:
				case Direction.LeftUp:
					return Vector3.left;
				case Direction.ForwardToRight:
				case Direction.RightHorizontal:
				case Direction.RightUp:
					return Vector3.right;
				default:
					return Vector3.forward;
			}
		}
	}
}
