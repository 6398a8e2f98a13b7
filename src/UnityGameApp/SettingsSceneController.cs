/*
 * Start copies the stored settings into the controls, and each handler writes its change straight
 * into GameManager.instance.Settings. The name field is the only value copied back at save time.
 * Saving happens before leaving through play or exit. Swiping left, right and up acts as the play,
 * select-level and exit buttons.
 */
namespace UnityGameApp
{
	using Assets.Scripts.Common;
	using UnityEngine;
	using UnityEngine.UI;

	public class SettingsSceneController : SceneController
	{		
		public InputField NameField;

		public Text LevelText;

		public Text HighScoreValueText;

		public Button PlayerType1;

		public Button PlayerType2;

		public Button PlayerType3;

		public Button SoundButtonOn;

		public Button SoundButtonOff;

		public Dropdown ControlsDropdown;

		public Dropdown DifficultyDropdown;

		private PlayerTypeButtonScript _typeButton1Script;

		private PlayerTypeButtonScript _typeButton2Script;

		private PlayerTypeButtonScript _typeButton3Script;

		private void Start()
		{
			GameSettings settings = GameManager.instance.Settings;
			// Only one of the two sound buttons is visible; it shows the current mode, and
			// clicking it switches to the other mode.
			this.SoundButtonOn.gameObject.SetActive(settings.SoundMode == SoundMode.SoundOn);
			this.SoundButtonOff.gameObject.SetActive(settings.SoundMode == SoundMode.SoundOff);
			this._typeButton1Script = this.PlayerType1.GetComponent<PlayerTypeButtonScript>();
			this._typeButton2Script = this.PlayerType2.GetComponent<PlayerTypeButtonScript>();
			this._typeButton3Script = this.PlayerType3.GetComponent<PlayerTypeButtonScript>();
			this._typeButton1Script.IsSelected = settings.PlayerType == PlayerTypes.Type1;
			this._typeButton2Script.IsSelected = settings.PlayerType == PlayerTypes.Type2;
			this._typeButton3Script.IsSelected = settings.PlayerType == PlayerTypes.Type3;
			// Only types 2 and 3 can be locked; type 1 is never locked by this code.
			this._typeButton3Script.IsLock = !settings.CheckPlayerTypeAvaliable(PlayerTypes.Type3);
			this._typeButton2Script.IsLock = !settings.CheckPlayerTypeAvaliable(PlayerTypes.Type2);
			this.NameField.text = settings.PlayerName;
			this.LevelText.text = settings.LastLevel.ToString();
			this.HighScoreValueText.text = settings.HighScore.ToString();
			// The stored last level becomes the current level as soon as this screen opens.
			GameManager.instance.Score.Level = settings.LastLevel;
			this.ControlsDropdown.value = (int)settings.ControlType;
			// Each dropdown's value is set from its enum before the option at index 2 is removed.
			// The change handlers cast the dropdown index straight back to the enum, so the
			// remaining indices 0 and 1 keep their meaning.
			this.ControlsDropdown.options.RemoveAt(2);
			this.DifficultyDropdown.value = (int)settings.Difficulty;
			this.DifficultyDropdown.options.RemoveAt(2);
		}

		private void Update()
		{
		}

		public override void onLeft()
		{
			this.PlayButtonClick();
		}

		public override void onRight()
		{
			this.SelectLevelButtonClick();
		}

		public override void onUp()
		{
			this.ExitButtonClick();
		}		

		public void SelectLevelButtonClick()
		{
			SoundManagerController.instance.PlaySound(Sounds.Click);
			GameManager.instance.SelectLevel();
		}

		public override void PlayButtonClick()
		{
			// The name is saved before the base class leaves the screen.
			this.SaveSettings();
			base.PlayButtonClick();
		}

		public override void ExitButtonClick()
		{
			this.SaveSettings();
			base.ExitButtonClick();
		}

		private void SaveSettings()
		{
			GameSettings settings = GameManager.instance.Settings;
			settings.PlayerName = this.NameField.text;
			// The handlers have already updated the other settings in memory; this asks the
			// settings object to persist them along with the name.
			settings.SaveSettings();
		}

		public void SoundOnButtonClick()
		{
			SoundManagerController.instance.PlaySound(Sounds.Click);
			// Clicking the visible "on" button turns the sound off and shows the "off" button in
			// its place.
			this.SoundButtonOn.gameObject.SetActive(false);
			this.SoundButtonOff.gameObject.SetActive(true);
			GameManager.instance.Settings.SoundMode = SoundMode.SoundOff;
		}

		public void SoundOffButtonClick()
		{
			SoundManagerController.instance.PlaySound(Sounds.Click);
			this.SoundButtonOn.gameObject.SetActive(true);
			this.SoundButtonOff.gameObject.SetActive(false);
			GameManager.instance.Settings.SoundMode = SoundMode.SoundOn;
		}

		public void PlayerType1ButtunClick()
		{
			SoundManagerController.instance.PlaySound(Sounds.Click);
			GameManager.instance.Settings.PlayerType = PlayerTypes.Type1;
			// Only one player-type button is flagged as selected at a time.
			this._typeButton1Script.IsSelected = true;
			this._typeButton2Script.IsSelected = false;
			this._typeButton3Script.IsSelected = false;
		}

		public void PlayerType2ButtunClick()
		{
			SoundManagerController.instance.PlaySound(Sounds.Click);
			GameManager.instance.Settings.PlayerType = PlayerTypes.Type2;
			this._typeButton2Script.IsSelected = true;
			this._typeButton1Script.IsSelected = false;
			this._typeButton3Script.IsSelected = false;
		}

		public void PlayerType3ButtunClick()
		{
			SoundManagerController.instance.PlaySound(Sounds.Click);
			GameManager.instance.Settings.PlayerType = PlayerTypes.Type3;
			this._typeButton3Script.IsSelected = true;
			this._typeButton1Script.IsSelected = false;
			this._typeButton2Script.IsSelected = false;
		}

		public void ControlsDropdownChanged()
		{
			SoundManagerController.instance.PlaySound(Sounds.Click);
			GameManager.instance.Settings.ControlType = (ControlTypes)this.ControlsDropdown.value;
		}

		public void DifficultyDropdownChanged()
		{
			SoundManagerController.instance.PlaySound(Sounds.Click);
			GameManager.instance.Settings.Difficulty = (Difficulties)this.DifficultyDropdown.value;
		}
	}
}
