/*
 * Adds the desert scenery after the base creator has laid the road. It places rows of randomly
 * positioned cacti on both sides of the track and a sequence of barriers on the track itself, both
 * spaced up to maxZ.
 */
using System;
using Assets.Scripts.Common;
using Assets.Scripts.World;
using UnityEngine;

public class DesertLevelCreator : BaseWorldCreator
{
	protected override void CreateLandscape()
	{
		this.CreateCactuses();
		this.CreateBorders();
	}

	private void CreateCactuses()
	{
		float minX = 2;
		float maxX = 5;
		// A row every 1.5 units from z=2, with one cactus per side 2–5 units from the centre and
		// up to 0.5 units of z jitter; maxZ 100 gives 66 rows.
		for (float z = 2; z < maxZ; z += 1.5f)
		{
            float xLeft = UnityEngine.Random.Range(minX, maxX);
			float zLeft = UnityEngine.Random.Range(z - 0.5f, z + 0.5f);
            this.CreateCactus(new Vector3(xLeft * -1, 0, zLeft));
            float xRight = UnityEngine.Random.Range(minX, maxX);
			float zRight = UnityEngine.Random.Range(z - 0.5f, z + 0.5f);
            this.CreateCactus(new Vector3(xRight, 0, zRight));
		}
	}

	private void CreateCactus(Vector3 position)
	{
		// The integer Range excludes its upper bound, so any land prefab may be chosen.
		int cactusIndex = UnityEngine.Random.Range(0, this.LandPrefabs.Count);
		float cactusScaleSize = 1;
        GameObject go = GameObject.Instantiate(this.LandPrefabs[cactusIndex], position, Quaternion.identity);
        go.transform.localScale = new Vector3(cactusScaleSize, cactusScaleSize, cactusScaleSize);
        go.AddComponent<RoadBlockController>();
	}

	private void CreateBorders()
	{
        int prevBarrierType = 0;

        // A barrier every 7.5 units from z=10, which gives 12 barriers for maxZ 100. Types 1–3 are
        // drawn, and a repeat of the previous type is raised by one. So no two neighbours match,
        // and the arc (type 4) appears only in place of a repeated 3.
        for (float z = 10; z < maxZ; z += 7.5f)
		{
            int currBarrierType = UnityEngine.Random.Range(1, 4);
			if (prevBarrierType != 0 && currBarrierType == prevBarrierType)
			{
				currBarrierType++;
			}

            prevBarrierType = currBarrierType;

            if (currBarrierType == 1)
			{
				this.CreateRightHeightBarrier(z);
            } 
			else if (currBarrierType == 2)
			{
				this.CreateLeftHeightBarrier(z);
			}
			else if (currBarrierType == 3)
			{
				this.CreateSmallFullBarrier(z);
			}
			else if (currBarrierType == 4)
			{
				this.CreateArcBarrier(z);
			}
		}
	}

	private void CreateRightHeightBarrier(float z)
	{
		GameObject.Instantiate(this.BarriersPrefabs[0], new Vector3(0, 0, z), this.BarriersPrefabs[0].transform.rotation);
	}
	
	/// <summary>
	/// Same prefab as the right-side barrier, shifted one unit to the left.
	/// </summary>
	private void CreateLeftHeightBarrier(float z)
	{
		GameObject.Instantiate(this.BarriersPrefabs[0], new Vector3(-1, 0, z), this.BarriersPrefabs[0].transform.rotation);
	}
	
	private void CreateSmallFullBarrier(float z)
	{
		GameObject.Instantiate(this.BarriersPrefabs[1], new Vector3(0, 0, z), this.BarriersPrefabs[1].transform.rotation);
	}

	private void CreateArcBarrier(float z)
	{
		GameObject.Instantiate(this.BarriersPrefabs[2], new Vector3(-0.32f, 0.88f, z), Quaternion.identity);
	}
}
