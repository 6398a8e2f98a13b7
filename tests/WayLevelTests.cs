/*
 * Checks the Game scene: the generated way of pieces carrying BlockController, its coins, boxes
 * and finish, how its length grows with the level, runner control by taps, swipes and buttons, the
 * camera's follow, death and revival after a box hit, and finishing and skipping a level.
 * Random.InitState fixes the seed wherever the layout matters, so each seed gives a repeatable
 * way. Difficulty is set through saved settings followed by Restart, so the next load reads it as
 * a fresh start would.
 */
using System.Linq;
using Assets.Scripts.Common;
using Assets.Scripts.World;
using UnityEngine;
using UnityGameApp;
using Xunit;

public class WayLevelTests : Play
{
    /// <summary>
    /// Every object with a BlockController except the one named Finish.
    /// </summary>
    private static GameObject[] Pieces => Engine.SceneObjects().Where(go => go.GetComponent<BlockController>() != null && go.name != "Finish").ToArray();

    private static Score Score => GameManager.instance.Score;

    /// <summary>
    /// Stores the difficulty from the Start scene, then restarts so the next load picks it up only
    /// from the saved file.
    /// </summary>
    private void Difficulty(Difficulties difficulty)
    {
        this.Run("load Start");
        GameManager.instance.Settings.Difficulty = difficulty;
        GameManager.instance.Settings.SaveSettings();
        this.Restart();
    }

    [Fact]
    public void TheWayIsLaidWithCoinsMaxPointsAndFinishButNoBoxesAtDifficultyZero()
    {
        UnityEngine.Random.InitState(0);
        this.Run("load Game", "frames 1");

        // Level 0 lays 30 pieces, one finish and, at the default difficulty, no boxes.
        Assert.Equal(30, Pieces.Length);
        Assert.Single(Tagged(ItemTags.FinishItem));
        Assert.Empty(Tagged(ItemTags.EnemytItem));
        int points = Tagged(ItemTags.GoldPointItem).Length * 2 + Tagged(ItemTags.SilverPointItem).Length;
        Assert.True(points > 0);
        Assert.Equal(points, Score.CurrentLevelMaxPoint);
        // The first piece's road child uses the Road0 material.
        Assert.Equal("Road0", Named("Forward_0").transform.FindChild("RoadQuard").GetComponent<Renderer>().material.name);

        // For seeds 0 to 9 the finish sits 7.4 units past the last piece, "_29", along that
        // piece's direction, in x and z to three decimals.
        for (int seed = 0; seed < 10; seed++)
        {
            UnityEngine.Random.InitState(seed);
            this.Run("load Game");
            GameObject last = Pieces.Single(p => p.name.EndsWith("_29"));
            Vector3 finish = last.transform.position + 7.4f * last.GetComponent<BlockController>().Direction.GetForward();
            Assert.Equal(finish.x, Named("Finish").transform.position.x, 3);
            Assert.Equal(finish.z, Named("Finish").transform.position.z, 3);
        }
    }

    [Fact]
    public void BoxesLieOnlyFromTheEleventhPieceOnAtAHigherDifficulty()
    {
        // At Normal, every box is nearest to a piece whose index suffix is 10 or more, that is,
        // from the eleventh piece onward.
        this.Difficulty(Difficulties.Normal);
        for (int seed = 0; seed < 5; seed++)
        {
            UnityEngine.Random.InitState(seed);
            this.Run("load Game");
            GameObject[] boxes = Tagged(ItemTags.EnemytItem);
            Assert.NotEmpty(boxes);
            foreach (GameObject box in boxes)
            {
                GameObject piece = Pieces.OrderBy(p => Vector3.Distance(p.transform.position, box.transform.position)).First();
                Assert.True(int.Parse(piece.name.Split('_')[1]) >= 10, piece.name);
            }
        }
    }

    [Fact]
    public void TheWayGrowsFivePiecesALevelUpToNinety()
    {
        this.Run("load Start");
        // Level 11 gives 30 + 5 × 11 = 85 pieces.
        Score.Level = 11;
        this.Run("load Game");
        Assert.Equal(85, Pieces.Length);

        // Level 30 would give 180 by the same rule, but the way stops at 90.
        Score.Level = 30;
        this.Run("load Game");
        Assert.Equal(90, Pieces.Length);
    }

    [Fact]
    public void TheRunnerStartsTurnsStepsJumpsSlidesAndCollectsCoins()
    {
        this.Run("load Game", "frames 2", "tap 500 500", "frames 10");
        Assert.Equal(GameState.Running, GameManager.instance.State);
        Assert.True(Player.transform.position.z > 0.5f);

        // A left swipe turns the runner to face negative x; a right swipe then turns it back to
        // positive z.
        this.Run("swipe 600 500 300 500");
        Assert.Equal(-1, Player.transform.forward.x, 3);
        this.Run("swipe 300 500 600 500");
        Assert.Equal(1, Player.transform.forward.z, 3);

        float x = Player.transform.position.x;
        this.Run("click MoveRightButton", "frames 5");
        Assert.True(Player.transform.position.x > x);

        // An upward swipe jumps; after 60 frames a downward swipe sets the Slide parameter.
        this.Run("swipe 500 300 500 600", "frames 5");
        Assert.True(Player.transform.position.y > 0.1f);
        this.Run("frames 60", "swipe 500 600 500 300");
        Assert.True((bool)Player.GetComponent<Animator>().parameters["Slide"]);

        // The gold coin nearest the runner is taken first, so the test can check that this one was
        // destroyed.
        GameObject gold = Tagged(ItemTags.GoldPointItem).OrderBy(c => Vector3.Distance(c.transform.position, Player.transform.position)).First();
        this.Run("trigger GoldPointItem");
        // Gold adds 2 and silver adds 1, giving 3; each pickup plays Coins after the earlier Jump
        // and Slide sounds.
        Assert.Equal(2, Score.Points);
        Assert.True(gold == null);
        this.Run("trigger SilverPointItem");
        Assert.Equal(3, Score.Points);
        Assert.Equal(new[] { "Jump", "Slide", "Coins", "Coins" }, SoundManagerController.instance.GetComponent<AudioSource>().played.Select(c => c.name));

        // After another 60 frames the slide has ended, even with a second slide swipe.
        this.Run("frames 60", "swipe 600 500 300 500", "swipe 500 600 500 300", "frames 60");
        Assert.False((bool)Player.GetComponent<Animator>().parameters["Slide"]);
    }

    [Fact]
    public void TheCameraKeepsItsOffsetToThePlayer()
    {
        this.Run("load Game", "frames 1");
        Transform camera = Named("Camera").transform;
        // Only the x and z of the offset are compared after moving and turning; height is not
        // checked.
        Vector3 offset = camera.position - Player.transform.position;

        this.Run("tap 500 500", "frames 10", "swipe 600 500 300 500", "frames 10");

        Vector3 now = camera.position - Player.transform.position;
        Assert.True(Player.transform.position.z > 0.5f && Player.transform.position.x < -0.1f);
        Assert.Equal(offset.x, now.x, 3);
        Assert.Equal(offset.z, now.z, 3);
    }

    [Fact]
    public void AHitBoxKillsRespawnsOnThePieceAndATapAfterASecondRevives()
    {
        this.Difficulty(Difficulties.Normal);
        UnityEngine.Random.InitState(1);
        this.Run("load Game", "frames 1", "tap 500 500");
        GameObject box = Tagged(ItemTags.EnemytItem).First();
        GameObject piece = Pieces.OrderBy(p => Vector3.Distance(p.transform.position, box.transform.position)).First();
        // The runner is put onto the piece nearest the box before the box hit, so the respawn
        // point is known.
        Player.transform.position = piece.transform.position;
        this.Run("trigger Ground", "hit EnemytItem");

        // The hit costs a life, removes the box, shows DeadText and puts the runner back on that
        // piece, facing its direction.
        Assert.Equal(2, Score.Lives);
        Assert.True(box == null);
        Assert.True(Named("DeadText").activeSelf);
        Assert.Equal(piece.transform.position.x, Player.transform.position.x, 3);
        Assert.Equal(piece.transform.position.z, Player.transform.position.z, 3);
        Assert.Equal(piece.GetComponent<BlockController>().Direction.GetForward(), Player.transform.forward);

        // A tap ten frames after the hit does not revive; after 60 frames in all, a tap hides
        // DeadText and the runner moves off.
        this.Run("tap 1 1", "frames 10");
        Assert.Equal(piece.transform.position.z, Player.transform.position.z, 3);
        this.Run("frames 50", "tap 1 1", "frames 10");
        Assert.False(Named("GUI").transform.FindChild("DeadText").gameObject.activeSelf);
        Assert.NotEqual(piece.transform.position, Player.transform.position);
    }

    [Fact]
    public void TheFinishEndsTheLevelAndSkipGoesOnToTheNextAndSavesIt()
    {
        // Hitting the finish sets EndLevel, starts the Dance animation and removes the finish
        // item.
        this.Run("load Game", "frames 1", "tap 500 500", "frames 5", "hit FinishItem", "frames 1");
        Assert.Equal(GameState.EndLevel, GameManager.instance.State);
        Assert.True((bool)Player.GetComponent<Animator>().parameters["Dance"]);
        Assert.Empty(Tagged(ItemTags.FinishItem));

        // Skip moves on to level 1, which lays 35 pieces.
        this.Run("click SkipButton");
        Assert.Equal(1, Score.Level);
        Assert.Equal(35, Pieces.Length);

        // After a restart the saved last level reads 1, both in settings and in LevelText.
        this.Restart();
        this.Run("load Settings", "frames 1");
        Assert.Equal(1, GameManager.instance.Settings.LastLevel);
        Assert.Equal("1", Named("LevelText").GetComponent<UnityEngine.UI.Text>().text);
    }
}
