namespace UnityGameApp
{
	using Assets.Scripts.Common;
	using UnityEngine;
	using UnityEngine.SceneManagement;

	/// <summary>
	/// The base of every screen: swipes left and right are each screen's own, up and down do
	/// nothing unless a screen overrides them.
	/// </summary>
	public abstract class SceneController : MonoBehaviour, IDirectionListener
	{
		public abstract void onLeft();

		public abstract void onRight();

		public virtual void onUp()
		{
		}

		public virtual void onDown()
		{
		}

		public virtual void PlayButtonClick()
		{
			SoundManagerController.instance.PlaySound(Sounds.Click);
			SceneManager.LoadScene("Game");
		}

		public virtual void ExitButtonClick()
		{
			SoundManagerController.instance.PlaySound(Sounds.Click);
			Application.Quit();
		}
	}
}
