/*
 * Start menu: the Menu key quits the application, and the settings button plays a click and loads
 * the scene named "Settings". Swipes do nothing on this screen.
 */
namespace UnityGameApp
{
    using Assets.Scripts.Common;
    using UnityEngine;
    using UnityEngine.SceneManagement;

	public class StartSceneController : SceneController
	{
		private void Awake()
		{
		}

        private void Start()
        {
        }

		private void Update()
		{
			if (Input.GetKey(KeyCode.Home))
			{				
			}

			if (Input.GetKey(KeyCode.Escape))
			{
			}

			if (Input.GetKey(KeyCode.Menu))
			{                
                Application.Quit();
			}
		}

		public void SettingsButtonClick()
		{
			SoundManagerController.instance.PlaySound(Sounds.Click);
			SceneManager.LoadScene("Settings");
		}

		public override void onLeft()
		{			
		}

		public override void onRight()
		{			
		}
	}
}
