/*
 * Generates a winding path of blocks when the scene loads and records how many coin points it
 * holds. CreateWay runs a state machine in which _direction names the next block to place. Each
 * step method moves the shared _position by one block, instantiates that block, may add coins and
 * a barrier as its children, and picks the next direction at random. Counters cap straight and
 * sideways runs, and up blocks raise the height. After the level's block count a finish is placed
 * further along the last axis, and the summed coin values become the level's maximum score.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Common;
using Assets.Scripts.World;
using UnityEngine;
using UnityGameApp;

public class BaseWayWorldCreator : MonoBehaviour {

    /// <summary>
    /// Once countForward passes this cap a turn is forced, so there are at most eight Forward
    /// blocks in a row; the up steps also add to this counter.
    /// </summary>
    private const int FORWARD_MAX = 6;

    /// <summary>
    /// The same cap for sideways runs; countHorizontal is shared by both sides and reset only when
    /// a run ends.
    /// </summary>
    private const int HORIZONTAL_MAX = 6;

    public List<GameObject> BarriersPrefab;

    public List<GameObject> PlayerPrefabs;

    public List<Material> Materials;

    public GameObject UpPrefab;

    public GameObject ForwardPrefab;

    public GameObject TurnPrefab;

    public GameObject FinishPrefab;

    public GameObject GoldCoinPrefab;

    public GameObject SilverCoinPrefab;

    /// <summary>
    /// Block spacing on x and z, and how much one up block rises.
    /// </summary>
    private float stepX = 2.7f;

    private float stepZ = 2.7f;

    private float stepY = 0.864f;

    /// <summary>
    /// Running total from CreateCoins: 2 per gold coin, 1 per silver coin.
    /// </summary>
    private int _points;

    private int _levelLength = 30;

    /// <summary>
    /// Position of the most recently placed block; each step method advances it before
    /// instantiating.
    /// </summary>
    Vector3 _position;

    /// <summary>
    /// The step CreateWay runs next; each step method sets it before returning, and Finish reads
    /// its last value.
    /// </summary>
    Direction _direction;

    private int countForward;

    private int countHorizontal;

    private int level;

    /// <summary>
    /// CreateBox's last lane roll; because it starts at 0, the first roll can never be the centre
    /// lane.
    /// </summary>
    private int previusPos;

	/// <summary>
	/// The order matters. The material must be set on the prefab before CreateWay copies it, and
	/// _points is complete only once CreateWay returns.
	/// </summary>
	void Awake () {
        SetRoadMaterial();
        _points = 0;
        CreatePlayer();
        CreateWay();
        // max point
        try
        {
            GameManager.instance.Score.CurrentLevelMaxPoint = this._points;
        }
        catch { }
        
	}

	void Update () {
		
	}

    private void SetRoadMaterial()
    {
        try
        {
            // Cycles through the materials by level; for example, level 7 with 3 materials gives
            // index 1. The change is made on the Forward prefab's child, so every Forward and
            // sideways block instantiated afterwards carries it.
            var materialIndex = GameManager.instance.Score.Level % this.Materials.Count;
            Transform go = ForwardPrefab.transform.FindChild("RoadQuard");
            if (go != null)
            {
                go.gameObject.GetComponent<Renderer>().material = Materials[materialIndex];
            }
        }
        catch (Exception){ }        
    }

    private void CreatePlayer()
    {
        try
        {
            int playerType = (int)GameManager.instance.Settings.PlayerType;
            UnityEngine.Object.Instantiate(this.PlayerPrefabs[playerType], new Vector3(0f, 0f, 0f), this.PlayerPrefabs[playerType].transform.rotation);
        }
        catch (Exception)
        {
            // Any failure while reading the chosen type, including an index past the end of the
            // list, falls back to the first prefab.
            UnityEngine.Object.Instantiate(this.PlayerPrefabs[0], new Vector3(0f, 0f, 0f), this.PlayerPrefabs[0].transform.rotation);
        }
    }

    private void CreateWay()
    {
        try
        {
            this.level = GameManager.instance.Score.Level;
            // Length grows by 5 blocks per level from 30 and is capped at 90: level 4 gives 50,
            // and level 12 or higher gives 90. If the level can't be read, the defaults are level
            // 10 and 50 blocks.
            this._levelLength = this._levelLength + 5 * this.level;
            if (this._levelLength > 90)
                this._levelLength = 90;
        }
        catch (Exception)
        {
            this.level = 10;
            this._levelLength = 50;
        }

        // The path starts forward from the origin. i counts the placed blocks and feeds both the
        // object names and CreateBox's warm-up check.
        this._direction = Direction.Forward;
        this._position = new Vector3(0f, 0f, 0f);
        int i = 0;
        do
        {
            switch (this._direction)
            {
                case Direction.Forward:
                    Forward(i);
                    break;
                case Direction.ForwardToRight:
                    ForwardToRight(i);
                    break;
                case Direction.ForwardToLeft:
                    ForwardToLeft(i);
                    break;
                case Direction.LeftToForward:
                    LeftToForward(i);
                    break;
                case Direction.RightToForward:
                    RightToForward(i);
                    break;
                case Direction.LeftHorizontal:
                    LeftHorizontal(i);
                    break;
                case Direction.RightHorizontal:
                    RightHorizontal(i);
                    break;
                case Direction.ForwardUp:
                    ForwardUp(i);
                    break;
                case Direction.LeftUp:
                    LeftUp(i);
                    break;
                case Direction.RightUp:
                    RightUp(i);
                    break;
            }
            i++;
        }
        while (i < this._levelLength);
        Finish();
    }

    private int GetRandom(int mod)
    {
        // With int arguments Range excludes 100, so num is 0–99. Mod 2 gives an even split; mod 3
        // gives 0 a 34% chance and 1 and 2 33% each; mod 4 and mod 5 are even.
        int num = UnityEngine.Random.Range(0, 100);
        return num % mod;
    }

    private void Forward(int i)
    {
        this._position.z = this._position.z + this.stepZ;
        GameObject gameObject = UnityEngine.Object.Instantiate(this.ForwardPrefab, this._position, Quaternion.identity);
        gameObject.name = string.Format("Forward_{0}", i);
        BlockController component = gameObject.GetComponent<BlockController>();
        component.Direction = this._direction;
        
        // coins
        this.CreateCoins(component);
        
        // Half the time, or whenever the run is over the cap, the straight ends and is followed by
        // a left turn, a right turn or an ascent. Otherwise a barrier may be placed and the path
        // stays straight, so the block that ends a straight run never gets a barrier.
        int num = GetRandom(2);
        if (num == 0 || this.countForward > FORWARD_MAX)
        {
            this.countForward = 0;
            num = GetRandom(3);
            switch (num)
            {
                case 0:
                    this._direction = Direction.ForwardToLeft;
                    break;
                case 1:
                    this._direction = Direction.ForwardToRight;
                    break;
                case 2:
                    this._direction = Direction.ForwardUp;
                    break;
            }
        }
        else
        {
            CreateBox(i, component);
            this._direction = Direction.Forward;
            this.countForward++;
        }
    }

    private void ForwardUp(int i)
    {
        this._position.z = this._position.z + this.stepZ;
        GameObject gameObject = UnityEngine.Object.Instantiate(this.UpPrefab, this._position, Quaternion.identity);
        gameObject.name = string.Format("ForwardUp_{0}", i);
        BlockController component = gameObject.GetComponent<BlockController>();
        component.Direction = this._direction;        
        // Up blocks get no coins or barriers, and the path always resumes forward after them.
        this._direction = Direction.Forward;
        this.countForward++;
        // The height rises only after placing, so the ramp sits at the old level and the next
        // block sits one step higher.
        this._position.y = this._position.y + this.stepY;
    }

    private void LeftUp(int i)
    {
        this._position.x = this._position.x - this.stepX;
        GameObject gameObject = UnityEngine.Object.Instantiate(this.UpPrefab, this._position, Quaternion.identity);
        gameObject.name = string.Format("LeftUp_{0}", i);
        // Rotated to face -x. A left ascent always leads into a left sideways run, and it also
        // adds to countForward.
        gameObject.transform.Rotate(Vector3.up, -90f);
        BlockController component = gameObject.GetComponent<BlockController>();
        component.Direction = this._direction;
        this._direction = Direction.LeftHorizontal;
        this.countForward++;
        this._position.y = this._position.y + this.stepY;
    }

    private void RightUp(int i)
    {
        this._position.x = this._position.x + this.stepX;
        GameObject gameObject = UnityEngine.Object.Instantiate(this.UpPrefab, this._position, Quaternion.identity);
        gameObject.name = string.Format("RightUp_{0}", i);
        // Mirror of LeftUp, toward +x.
        gameObject.transform.Rotate(Vector3.up, 90f);
        BlockController component = gameObject.GetComponent<BlockController>();
        component.Direction = this._direction;
        this._direction = Direction.RightHorizontal;
        this.countForward++;
        this._position.y = this._position.y + this.stepY;
    }

	private void ForwardToLeft(int i)
	{
		this._position.z = this._position.z + this.stepZ;
		GameObject gameObject = UnityEngine.Object.Instantiate(this.TurnPrefab, this._position, Quaternion.identity);
		gameObject.name = string.Format("ForwardToLeft_{0}", i);
		// The turn block is entered from forward and rotated -90 degrees. The next step turns
		// straight back to forward (34%), runs sideways to the left (33%) or climbs to the left
		// (33%).
		gameObject.transform.Rotate(Vector3.up, -90f);
		BlockController component = gameObject.GetComponent<BlockController>();
		component.Direction = this._direction;
        
        // coins
        this.CreateCoins(component);

		int num = GetRandom(3);		
		switch (num)
		{
		case 0:
			this._direction = Direction.LeftToForward;
			break;
		case 1:
			this._direction = Direction.LeftHorizontal;
			break;
		case 2:
			this._direction = Direction.LeftUp;
			break;
		}
	}

	private void ForwardToRight(int i)
	{
		this._position.z = this._position.z + this.stepZ;
		// Mirror of ForwardToLeft with the same odds, continuing toward +x.
		GameObject gameObject = UnityEngine.Object.Instantiate(this.TurnPrefab, this._position, Quaternion.identity);
		gameObject.name = string.Format("ForwardToRight_{0}", i);
		BlockController component = gameObject.GetComponent<BlockController>();
		component.Direction = this._direction;
		gameObject.transform.Rotate(Vector3.up, 90f);
        
        // coins
        this.CreateCoins(component);

		int num = GetRandom(3);		
		switch (num)
		{
		case 0:
			this._direction = Direction.RightToForward;
			break;
		case 1:
			this._direction = Direction.RightHorizontal;
			break;
		case 2:
			this._direction = Direction.RightUp;
			break;
		}
	}

    private void LeftToForward(int i)
    {
        // Takes one step on -x and places an unrotated turn back to forward. Half the time another
        // left turn follows at once, which forms a staircase toward -x; otherwise a straight run
        // starts.
        this._position.x = this._position.x - this.stepX;
        GameObject gameObject = UnityEngine.Object.Instantiate(this.TurnPrefab, this._position, Quaternion.identity);
        gameObject.name = string.Format("LeftToForward_{0}", i);
        BlockController component = gameObject.GetComponent<BlockController>();
        component.Direction = this._direction;
        
        // coins
        this.CreateCoins(component);

        int num = GetRandom(2);
        if (num == 1)
        {
            this._direction = Direction.ForwardToLeft;
        }
        else
        {
            this._direction = Direction.Forward;
        }
    }

    private void RightToForward(int i)
    {
        // Mirror of LeftToForward, toward +x.
        this._position.x = this._position.x + this.stepX;
        GameObject gameObject = UnityEngine.Object.Instantiate(this.TurnPrefab, this._position, Quaternion.identity);
        gameObject.name = string.Format("RightToForward_{0}", i);
        BlockController component = gameObject.GetComponent<BlockController>();
        component.Direction = this._direction;

        // coins
        this.CreateCoins(component);

        int num = GetRandom(2);
        if (num == 1)
        {
            this._direction = Direction.ForwardToRight;
        }
        else
        {
            this._direction = Direction.Forward;
        }
    }

    private void LeftHorizontal(int i)
    {
        // A Forward prefab rotated to run along -x. Unlike Forward, it may place a barrier on
        // every block, including the one that ends the run.
        this._position.x = this._position.x - this.stepX;
        GameObject gameObject = UnityEngine.Object.Instantiate(this.ForwardPrefab, this._position, Quaternion.identity);
        gameObject.name = string.Format("LeftHorizontal_{0}", i);
        gameObject.transform.Rotate(Vector3.up, -90f);
        BlockController component = gameObject.GetComponent<BlockController>();
        component.Direction = this._direction;

        // coins
        this.CreateCoins(component);
        this.CreateBox(i, component);
        int num = GetRandom(2);
        // The run ends on an odd roll, or once the shared counter passes the cap, and then returns
        // to forward through a turn block.
        if (num == 1 || this.countHorizontal > HORIZONTAL_MAX)
        {
            this._direction = Direction.LeftToForward;
            this.countHorizontal = 0;
        }
        else
        {
            this._direction = Direction.LeftHorizontal;
            this.countHorizontal++;
        }
    }

    private void RightHorizontal(int i)
    {
        // Mirror of LeftHorizontal, toward +x.
        this._position.x = this._position.x + this.stepX;
        GameObject gameObject = UnityEngine.Object.Instantiate(this.ForwardPrefab, this._position, Quaternion.identity);
        gameObject.name = string.Format("RightHorizontal_{0}", i);
        gameObject.transform.Rotate(Vector3.up, 90f);
        BlockController component = gameObject.GetComponent<BlockController>();
        component.Direction = this._direction;

        // coins
        this.CreateCoins(component);
        this.CreateBox(i, component);
        
        int num = GetRandom(2);
        if (num == 1 || this.countHorizontal > HORIZONTAL_MAX)
        {
            this._direction = Direction.RightToForward;
            this.countHorizontal = 0;
        }
        else
        {
            this._direction = Direction.RightHorizontal;
            this.countHorizontal++;
        }
    }

    private void Finish()
    {
        // _direction holds the step that would have come next. The finish is pushed 7.4 units
        // along the axis that step would have moved on and rotated to match; for example, a
        // pending LeftHorizontal puts it at x-7.4, turned -90 degrees. The finish gets no coins.
        float rotateAngle = 0;
        switch (_direction)
        {
            case Direction.Forward:
            case Direction.ForwardToLeft:
            case Direction.ForwardToRight:
            case Direction.ForwardUp:
                _position.z += 7.4f;
                rotateAngle = 0;
                break;
            case Direction.LeftToForward:
            case Direction.LeftHorizontal:
            case Direction.LeftUp:
                rotateAngle = -90;
                _position.x -= 7.4f;
                break;
            case Direction.RightToForward:
            case Direction.RightHorizontal:
            case Direction.RightUp:
                rotateAngle = 90;
                _position.x += 7.4f;
                break;
            default:
                break;
        }

        var fin = UnityEngine.Object.Instantiate(this.FinishPrefab, this._position, Quaternion.identity);
        var blockController = fin.GetComponent<BlockController>();
        blockController.Direction = _direction;
        fin.name = "Finish";
        fin.transform.Rotate(Vector3.up, rotateAngle);        
    }

    private void CreateCoins(BlockController blockController)
    {
        float itemX = 0;
        // One roll from 0–199 decides everything. Above 150 the block gets no coins; 76–150 gives
        // gold and 0–75 gives silver. The lane is the centre above 100, +0.8 for 51–99, and -0.8
        // otherwise, which includes exactly 100. So a roll of 120 is gold in the centre, 80 is
        // gold at +0.8 and 60 is silver at +0.8.
        var randomCoins = UnityEngine.Random.Range(0, 200);
        if (randomCoins > 150)
        {
            return;
        }

        bool isGold = true;
        GameObject prefCoin;
        if (randomCoins > 75)
        {
            prefCoin = this.GoldCoinPrefab;
        }
        else
        {
            prefCoin = this.SilverCoinPrefab;
            isGold = false;
        }

        if (randomCoins > 100)
        {
            itemX = 0f;
        }
        else if (randomCoins > 50 && randomCoins < 100)
        {
            itemX = 0.8f;
        }
        else
        {
            itemX = -0.8f;
        }

        // _direction is still the step of the block just placed. Forward, LeftToForward and
        // RightToForward blocks get coins along z with the lane offset on x; all other blocks get
        // them along x with the offset on z.
        if (this._direction == Direction.Forward || _direction == Direction.RightToForward || _direction == Direction.LeftToForward)
        {
            Vector3 coinsPosition = new Vector3(_position.x + itemX, _position.y + 0.8f, _position.z);
            // The offsets are -1.2, -0.2 and 0.8, so each block gets three coins: 6 points if
            // gold, 3 if silver.
            for (float zcord = _position.z - 1.2f; zcord < _position.z + 1.2f; zcord++ )
			{
                coinsPosition.z = zcord;
                GameObject go = UnityEngine.Object.Instantiate(prefCoin, coinsPosition, Quaternion.identity);
                blockController.AddChild(go);
                if (isGold)
                {
                    this._points += 2;
                }
                else
                {
                    this._points += 1;
                }
			}
        }
        else
        {
            Vector3 coinsPosition = new Vector3(_position.x, _position.y + 0.8f, _position.z + itemX);
            for (float xcord = _position.x - 1.2f; xcord < _position.x + 1.2f; xcord++)
            {
                coinsPosition.x = xcord;
                GameObject go = UnityEngine.Object.Instantiate(prefCoin, coinsPosition, Quaternion.identity);
                blockController.AddChild(go);
                this._points += isGold ? 2 : 1;
            }
        }
    }

    private void CreateBox(int i, BlockController blockController)
    {
        // Easy places no obstacles.
        if (GameManager.instance.Settings.Difficulty == Difficulties.Easy)
        {
            return;
        }

        // The first ten blocks (i from 0 to 9) never get a barrier.
        if (i < 10)
        {
            return;
        }

        float itemX = 0;

        int randomPos = 0;
        // Rerolls until the value differs from the previous call's, so each of the other four
        // values is equally likely; 3 and 4 mean no barrier but are still remembered.
        do
        {
            randomPos = GetRandom(5);
        } while (previusPos == randomPos);
        previusPos = randomPos;

        switch (randomPos)
        {
            case 0:
                itemX = 0f;
                break;
            case 1:
                itemX = 1f;
                break;
            case 2:
                itemX = -1f;
                break;
            case 3:
            case 4:
                return;            
        }

        // selecting the box
        var randomBox = GetRandom(4);

        // setting the position forward | left
        Vector3 position;
        // On a forward block the lane offset is on x; on a sideways block it is on z, and the
        // barrier sits 0.05 higher. BarriersPrefab needs at least four entries, because randomBox
        // is 0–3.
        if (this._direction == Direction.Forward)
        {
            position = new Vector3(_position.x + itemX, _position.y + 0.2f, _position.z);
        }
        else
        {
            position = new Vector3(_position.x, _position.y + 0.25f, _position.z + itemX);
        }

        // the strip
        if (randomBox == 1 || randomBox == 3)
        {
            position.y -= 0.15f;
        }

        // initialization
        GameObject go = UnityEngine.Object.Instantiate(this.BarriersPrefab[randomBox], position, this.BarriersPrefab[randomBox].transform.rotation);        
        blockController.AddChild(go);
    }
}
