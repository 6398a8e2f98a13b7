namespace Assets.Scripts.Common
{
	/// <summary>
	/// The current level, its points and the lives left.
	/// </summary>
	public class Score
	{
		public int Level;

		public int Points;

		public int Lives = 3;

		public int CurrentLevelMaxPoint;

		public void IncreasePoints()
		{
			this.Points++;
		}

		public void DecreaseLive()
		{
			this.Lives--;
		}

		public void IncreaseLive()
		{
			this.Lives++;
		}
	}
}
