/*
 * Drives the Desert scene through text commands and checks the road it lays out, the
 * swipe-controlled hero, the virtual axis and buttons that touches feed, and the pulsing glow
 * material. Each test loads the scene with Run, usually lets one frame pass so the scene's objects
 * are in place, then inspects objects found by name, tag or component together with the score kept
 * by GameManager.
 */
using System.Linq;
using UnityEngine;
using UnityGameApp;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class RoadLevelTests : Play
{
    private static Rigidbody Body => Player.GetComponent<Rigidbody>();

    /// <summary>
    /// Spawned copies carry the prefab name plus "(Clone)"; the z values come back in scene order,
    /// so callers sort them before comparing.
    /// </summary>
    private static float[] Z(string name) => Engine.SceneObjects().Where(go => go.name == name + "(Clone)").Select(go => go.transform.position.z).ToArray();

    [Fact]
    public void TheRoadIsLaidWithCoinsLivesCactusesBarriersAndTheFinishAtTheEnd()
    {
        this.Run("load Desert", "frames 1");

        // The road is 49 pieces at z = 2, 4, …, 98, one every two units.
        Assert.Equal(Enumerable.Range(1, 49).Select(i => 2f * i), Z("Road").OrderBy(z => z));
        float[] gold = Z("GoldCoin");
        float[] silver = Z("SilverCoin");
        // Fifty coins in all, split between gold and silver in any proportion.
        Assert.Equal(50, gold.Length + silver.Length);
        // Gold counts 2 and silver 1, so 20 gold and 30 silver would give a maximum of 70.
        Assert.Equal(gold.Length * 2 + silver.Length, GameManager.instance.Score.CurrentLevelMaxPoint);
        float[] lives = Z("LiveItem").OrderBy(z => z).ToArray();
        // Three lives, each inside its own band: the first between 10 and 33.3, the second between
        // 50 and 66.7, the third at 83.3 or beyond.
        Assert.True(lives.Length == 3 && lives[0] >= 10 && lives[0] <= 100 / 3f && lives[1] >= 50 && lives[1] <= 200 / 3f && lives[2] >= 500 / 6f);
        GameObject[] cactuses = Engine.SceneObjects().Where(go => go.name.StartsWith("Cactus")).ToArray();
        Assert.Contains(cactuses, c => c.transform.position.x <= -2);
        Assert.Contains(cactuses, c => c.transform.position.x >= 2);
        // Twelve barriers evenly spaced 7.5 apart: 10, 17.5, …, 92.5.
        Assert.Equal(Enumerable.Range(0, 12).Select(i => 10 + 7.5f * i), Tagged("EnemyItem").Select(b => b.transform.position.z).OrderBy(z => z));
        Assert.Equal(102, Tagged("Finish").Single().transform.position.z);

        // At level 2 the scene is laid again, and the maximum must still match the coins actually
        // placed.
        GameManager.instance.Score.Level = 2;
        this.Run("load Desert", "frames 1");
        Assert.Equal(Z("GoldCoin").Length * 2 + Z("SilverCoin").Length, GameManager.instance.Score.CurrentLevelMaxPoint);
    }

    [Fact]
    public void TheSwipeHeroRunsOnATapIsPushedBySwipesAndTakesPointsAndHits()
    {
        // A tap starts the run: after ten frames the forward speed is exactly 4 and the camera has
        // moved along with the hero.
        this.Run("load Desert", "frames 1", "tap 500 500", "frames 10");
        Assert.Equal(4, Body.velocity.z);
        Assert.True(Player.transform.position.z > 0.5f);
        Assert.True(Named("Camera").transform.position.z > -4.5f);

        this.Run("tap 500 500");
        Assert.Equal(0, Body.velocity.z);

        // A right-to-left swipe pushes the hero toward negative x; a swipe up the screen lifts it
        // off the ground.
        this.Run("swipe 600 500 300 500");
        Assert.True(Body.velocity.x < 0);
        this.Run("swipe 500 300 500 600");
        Assert.True(Player.transform.position.y > 0.05f);

        // One coin is worth one point here, and one barrier hit leaves two lives.
        this.Run("collide PointItem", "collide EnemyItem");
        Assert.Equal(1, GameManager.instance.Score.Points);
        Assert.Equal(2, GameManager.instance.Score.Lives);
    }

    [Fact]
    public void ATouchThatEndsWithoutASwipeIsATapAndASwipeIsNot()
    {
        // A touch that travels 200 pixels downward is a swipe, so it neither starts the run nor
        // lifts the hero.
        this.Run("load Desert", "frames 1", "swipe 500 500 500 300");
        Assert.Equal(0, Body.velocity.z);
        Assert.True(Body.velocity.y <= 0);

        // A move of only 30 and 20 pixels still counts as a tap and starts the run.
        this.Run("swipe 500 500 530 520");
        Assert.Equal(4, Body.velocity.z);
    }

    [Fact]
    public void SwipesSetTheVirtualAxisAndButtons()
    {
        this.Run("load Desert", "frames 1", "swipe 600 500 300 500");
        Assert.Equal(-1, CrossPlatformInputManager.GetAxis("Horizontal"));
        this.Run("swipe 300 500 600 500");
        Assert.Equal(1, CrossPlatformInputManager.GetAxis("Horizontal"));
        this.Run("swipe 500 600 500 300");
        Assert.True(CrossPlatformInputManager.GetButtonDown("Space"));

        // Raw touches are set one frame at a time: Began at y 300, then Moved 300 pixels up on the
        // next frame.
        Input.touches = new[] { new Touch { position = new Vector2(500, 300), phase = TouchPhase.Began } };
        Engine.Frame();
        Input.touches = new[] { new Touch { position = new Vector2(500, 600), phase = TouchPhase.Moved } };
        Engine.Frame();
        // The Jump button is down only on the frame the swipe is recognised and reads as released
        // on the frame after.
        Assert.True(CrossPlatformInputManager.GetButtonDown("Jump"));
        Engine.Frame();
        Assert.True(CrossPlatformInputManager.GetButtonUp("Jump"));

        // A button set directly is likewise released after a single frame.
        CrossPlatformInputManager.SetButtonDown("Crouch");
        Engine.Frame();
        Assert.True(CrossPlatformInputManager.GetButtonUp("Crouch"));
    }

    [Fact]
    public void TheGlowSweepsRedBetweenHalfAndThree()
    {
        // No "frames 1" here: the loop below advances the 300 frames itself, sampling red after
        // each one.
        this.Run("load Desert");
        Material glow = Find<MaterialController>().Material;
        float[] red = Enumerable.Range(0, 300).Select(_ =>
        {
            Engine.Frame();
            return glow.color.r;
        }).ToArray();

        // The red channel peaks near 3 and bottoms out near 0.5, and it is rising during the first
        // ten frames.
        Assert.True(red.Max() > 2.95f && red.Max() < 3.05f);
        Assert.True(red.Min() > 0.45f && red.Min() < 0.55f);
        Assert.True(red[10] > red[0]);
    }
}
