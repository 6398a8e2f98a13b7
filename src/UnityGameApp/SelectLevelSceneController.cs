/*
 * Shows one page of level buttons at a time. The page index is passed to the
 * GroupButtonsController of a freshly instantiated panel, and the up and down buttons replace the
 * panel with the next or previous page.
 */
namespace UnityGameApp
{
	using Assets.Scripts.Common;
	using UnityEngine;
	using UnityEngine.UI;

	public class SelectLevelSceneController : SceneController
	{
		public GameObject LevelPanelPrefab;

		private int currentNumber;

		private GameObject currentGroup;

		private void Awake()
		{
		}

		private void Start()
		{
			this.CreateGroupButons();
		}

		private void CreateGroupButons()
		{
			this.currentGroup = GameObject.Instantiate(this.LevelPanelPrefab);
			// Passing false keeps the prefab's local layout under this object.
			this.currentGroup.transform.SetParent(this.transform, false);
			this.currentGroup.transform.localScale = new Vector3(1f, 1f, 1f);

			GroupButtonsController gbc = this.currentGroup.GetComponent<GroupButtonsController>();
			gbc.Number = this.currentNumber;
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
			}
		}

		public override void onLeft()
		{
		}

		public override void onRight()
		{
		}

		public void UpLevelsClickButton()
		{
			SoundManagerController.instance.PlaySound(Sounds.Click);
			this.currentNumber++;
			// Hidden first because Destroy only takes effect at the end of the frame.
			this.currentGroup.SetActive(false);
			Destroy(this.currentGroup);
			this.CreateGroupButons();
		}

		public void DownLevelClickButton()
		{
			// Page 0 is the lower bound; no upper bound is applied here.
			if (this.currentNumber == 0)
			{
				return;
			}

			SoundManagerController.instance.PlaySound(Sounds.Click);
			this.currentNumber--;
			this.currentGroup.SetActive(false);
			Destroy(this.currentGroup);
			this.CreateGroupButons();
		}
	}
}
