namespace Assets.Scripts.Common
{
	/// <summary>
	/// The tags the scripts look objects up by; each value is the tag itself.
	/// </summary>
	public static class ItemTags
	{
		public const string Player = "Player";

		public const string GUI = "GUI";

		public const string Ground = "Ground";

		public const string Finish = "Finish";

		public const string FinishItem = "FinishItem";

		public const string GoldPointItem = "GoldPointItem";

		public const string SilverPointItem = "SilverPointItem";

		public const string LiveItem = "LiveItem";

		public const string EnemytItem = "EnemytItem";

		public const string EnemyGlobal = "EnemyGlobal";
	}
}
