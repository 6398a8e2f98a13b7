namespace UnityGameApp
{
	using System.Linq;
	using Assets.Scripts.Common;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// The game screen: hands the player's input to the hero the level made, and shows the dead
	/// text and the skip button when the hero asks.
	/// </summary>
	public class GameGUIController : SceneController
	{
		public Text DeadText;

		public Button SkipButton;

		private HeroController2 _hero;

		private void Start()
		{
			this._hero = GameObject.FindGameObjectsWithTag(ItemTags.Player).FirstOrDefault().GetComponent<HeroController2>();
			this.HideDeadText();
			this.SkipButton.gameObject.SetActive(false);
		}

		/// <summary>
		/// A touch is a tap as it begins; its swipe reaches the hero through
		/// SimpleDirectionGestureController.
		/// </summary>
		private void Update()
		{
			if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
			{
				this._hero.Tap();
			}
		}

		public override void onLeft()
		{
			this._hero.TurnLeft();
		}

		public override void onRight()
		{
			this._hero.TurnRight();
		}

		public override void onUp()
		{
			this._hero.Jump();
		}

		public override void onDown()
		{
			this._hero.Slide();
		}

		public void MoveLeftButtonClick()
		{
			this._hero.MoveLeft();
		}

		public void MoveRightButtonClick()
		{
			this._hero.MoveRight();
		}

		public void ShowSkipButton()
		{
			this.SkipButton.gameObject.SetActive(true);
		}

		public void ShowDeadText()
		{
			this.DeadText.gameObject.SetActive(true);
		}

		public void HideDeadText()
		{
			this.DeadText.gameObject.SetActive(false);
		}

		/// <summary>
		/// The level is won: the next level is kept as progress with the high score, and starts.
		/// </summary>
		public void SkipButtonClick()
		{
			Score score = GameManager.instance.Score;
			GameSettings settings = GameManager.instance.Settings;
			score.Level++;
			settings.LastLevel = Mathf.Max(settings.LastLevel, score.Level);
			settings.HighScore = Mathf.Max(settings.HighScore, score.Points);
			settings.SaveSettings();
			this.PlayButtonClick();
		}
	}
}
