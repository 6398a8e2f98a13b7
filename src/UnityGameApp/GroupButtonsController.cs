namespace UnityGameApp
{
	using System.Collections.Generic;
	using Assets.Scripts.Common;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using UnityEngine.UI;

	/// <summary>
	/// The level panel: its buttons show the levels of group Number, and a click starts that level.
	/// </summary>
	public class GroupButtonsController : MonoBehaviour
	{
		public int Number;

		public List<Button> Buttons;

		private void Start()
		{
			for (int i = 0; i < this.Buttons.Count; i++)
			{
				int level = this.Number * this.Buttons.Count + i;
				this.Buttons[i].GetComponentInChildren<Text>().text = level.ToString();
				this.Buttons[i].onClick.AddListener(() => this.LevelButtonClick(level));
			}
		}

		private void LevelButtonClick(int level)
		{
			SoundManagerController.instance.PlaySound(Sounds.Click);
			GameManager.instance.Score.Level = level;
			SceneManager.LoadScene("Game");
		}
	}
}
