/*
 * Builds a straight track level when the scene starts. Awake spawns the player first. Start then
 * sets the track length maxZ from the current level, moves the finish marker just past it, and
 * lays road segments, coins and extra-life items along the z axis. Last, it calls the subclass's
 * CreateLandscape. maxZ has to be set before the other Start steps because each of them spaces its
 * objects up to it.
 */
namespace Assets.Scripts.World
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Assets.Scripts.Common;
	using UnityEngine;
	using UnityGameApp;

	public abstract class BaseWorldCreator : MonoBehaviour
	{
		private GameObject _finishGameObject;
		public GameObject RoadPrefab;

		public GameObject SilverCoinPrefab;

		public GameObject GoldCoinPrefab;

		public GameObject LiveItemPrefab;

		public List<GameObject> BarriersPrefabs;

		public List<GameObject> LandPrefabs;

		public List<GameObject> PlayerPrefabs;

		/// <summary>
		/// Track length along z: level 0 gives 100 and level 3 gives 130.
		/// </summary>
		protected float maxZ;

		private void Awake()
		{
			this.CreatePlayer();
		}

		private void Start()
		{
			this.maxZ = 100 + 10 * (GameManager.instance.Score.Level);
			this._finishGameObject = GameObject.FindGameObjectsWithTag(ItemTags.Finish).FirstOrDefault();
			this._finishGameObject.transform.position = new Vector3(0, 0, this.maxZ + 2);
			this.CreadRoad();
			this.CreateCoins();
			this.CreateLiveItems();

			this.CreateLandscape();
		}

		protected abstract void CreateLandscape();

		private void CreatePlayer()
		{
			int playerType = (int)GameManager.instance.Settings.PlayerType;
			GameObject.Instantiate(this.PlayerPrefabs[playerType], new Vector3(0, 0.02f, 0), this.PlayerPrefabs[playerType].transform.rotation);
		}

		private void CreadRoad()
		{
			// Places one road segment every 2 units from z=2 up to, but not including, maxZ; with
			// maxZ 100 that is 49 segments.
			for (int i = 2; i < this.maxZ; i = i + 2)
			{
				GameObject.Instantiate(this.RoadPrefab, new Vector3(0, 0, i), this.RoadPrefab.transform.rotation);
			}
		}

		private void CreateLiveItems()
		{
			// Places one item in each of three bands of the track; with maxZ 100 the bands are
			// 10–33.3, 50–66.7 and 83.3–100.
			float liveItemZ = UnityEngine.Random.Range(10f, this.maxZ / 6 * 2);
			this.CreateLiveItem(liveItemZ);

			liveItemZ = UnityEngine.Random.Range(this.maxZ / 6 * 3, this.maxZ / 6 * 4);
			this.CreateLiveItem(liveItemZ);

			liveItemZ = UnityEngine.Random.Range(this.maxZ / 6 * 5, this.maxZ);
			this.CreateLiveItem(liveItemZ);
		}

		private void CreateLiveItem(float z)
		{
			GameObject.Instantiate(this.LiveItemPrefab, new Vector3(0, 0.7f, z), this.LiveItemPrefab.transform.rotation);
		}

		private void CreateCoins()
		{
			float y = 0.7f;
			float x = 0;
			int count = 0;
			int goldCount = 0;
			int silverCount = 0;
			bool isGold = true;
			GameObject coin = this.GoldCoinPrefab;
			
			// Places a coin every 2 units, in runs along one lane: 12 gold at x=0 first, then runs
			// of 11 that alternate between silver at -0.7 and gold at 0.7. With maxZ 100 this
			// gives 28 gold and 22 silver, so the level maximum is 28*2+22 = 78.
			for (int i = 1; i < maxZ; i += 2)
			{
				GameObject.Instantiate(coin, new Vector3(x, y, i + 0.5f), coin.transform.rotation);
                if (isGold)
                {
                    goldCount++;
                }
                else
                {
                    silverCount++;
                }

				if (count > 10)
				{
					if (x == -0.7f)
					{
						x = 0.7f;
						coin = this.GoldCoinPrefab;
						isGold = true;
					}
					else
					{
						x = -0.7f;
						coin = this.SilverCoinPrefab;
                        isGold = false;
					}

					count = 0;
				}

				count++;
			}

            GameManager.instance.Score.CurrentLevelMaxPoint = goldCount * 2 + silverCount;
		}
	}
}
