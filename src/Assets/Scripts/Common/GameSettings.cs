namespace Assets.Scripts.Common
{
	using UnityEngine;

	/// <summary>
	/// The player's settings and progress, read from PlayerPrefs when made and written back by
	/// SaveSettings.
	/// </summary>
	public class GameSettings
	{
		public SoundMode SoundMode;

		public PlayerTypes PlayerType;

		public ControlTypes ControlType;

		public Difficulties Difficulty;

		public string PlayerName;

		public int LastLevel;

		public int HighScore;

		public bool ShowHelp;

		public GameSettings()
		{
			this.SoundMode = (SoundMode)PlayerPrefs.GetInt("SoundMode");
			this.PlayerType = (PlayerTypes)PlayerPrefs.GetInt("PlayerType");
			this.ControlType = (ControlTypes)PlayerPrefs.GetInt("ControlType");
			this.Difficulty = (Difficulties)PlayerPrefs.GetInt("Difficulty");
			this.PlayerName = PlayerPrefs.GetString("PlayerName", "Player");
			this.LastLevel = PlayerPrefs.GetInt("LastLevel");
			this.HighScore = PlayerPrefs.GetInt("HighScore");
		}

		/// <summary>
		/// Type1 is always open; each further type opens five levels after the one before.
		/// </summary>
		public bool CheckPlayerTypeAvaliable(PlayerTypes playerType)
		{
			return this.LastLevel >= 5 * (int)playerType;
		}

		public void SaveSettings()
		{
			PlayerPrefs.SetInt("SoundMode", (int)this.SoundMode);
			PlayerPrefs.SetInt("PlayerType", (int)this.PlayerType);
			PlayerPrefs.SetInt("ControlType", (int)this.ControlType);
			PlayerPrefs.SetInt("Difficulty", (int)this.Difficulty);
			PlayerPrefs.SetString("PlayerName", this.PlayerName);
			PlayerPrefs.SetInt("LastLevel", this.LastLevel);
			PlayerPrefs.SetInt("HighScore", this.HighScore);
			PlayerPrefs.Save();
		}
	}
}
