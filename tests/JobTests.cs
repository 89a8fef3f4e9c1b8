/*
 * Each test builds a fresh game through World.Start and drives it with command lines through Play.
 * The asserts then check the names, positions, components, animator values and group slots that
 * result. Commands pair a key or action with a count, as in "d 10", or take the form "wait N" or
 * "click Name". Going by the walk test, each counted step of a walk key moves the active character
 * 0.1 units.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static World;

/// <summary>
/// One test for each job of shared/JOBS.md.
/// </summary>
public class JobTests
{
    [Fact]
    public void MenuPlayLoadsTheGameAndPlayHidesTheMenu()
    {
        // Log captures the console output of the whole start-up, including the click on PlayButton
        // that Start performs.
        Assert.Contains("Starting gaym", Log(() => Start()));
        Assert.NotNull(Find("MainMenu"));
        Assert.NotNull(Find("Menu"));
        // Menu is still present after Start's click and is gone only after this separate "click
        // Play" command.
        Play("click Play");
        Assert.Null(Find("Menu"));
    }

    [Fact]
    public void LevelStartSpawnsTheCharactersAndTheCameraFollowsTheFirst()
    {
        var game = Start();
        // All three spawned characters carry a "(Clone)" suffix, stand at their spawn's x and are
        // parented under the level.
        for (var i = 0; i < 3; i++)
        {
            Assert.Equal($"Player{i}(Clone)", game.Players[i].name);
            Assert.Equal(game.Spawns[i].transform.position.x, game.Players[i].transform.position.x);
            Assert.Same(game.Level.transform, game.Players[i].transform.parent);
        }
        Assert.Same(game.Players[0], game.ActivePlayer);
        Assert.NotNull(Object.FindObjectOfType<Sources.Logic.ButtonsHandler>());
        // Ten steps right move player 0 to x = 1, and the camera's x must match it exactly.
        Play("d 10");
        Assert.Equal(game.Players[0].transform.position.x, Camera.main.transform.position.x);
        Play("a 10", "e");
        // Turning Level1 off and on again must not spawn more characters, so exactly three clones
        // remain.
        var level = Find("Level1");
        level.SetActive(false);
        level.SetActive(true);
        Assert.Equal(3, Engine.Objects.Count(o => o.name.EndsWith("(Clone)")));
        // After walking back with "a 10", one "e" puts companion 1 into slot 0.
        Assert.Equal(1, game.grop.PlayersStruct[0]);
    }

    [Fact]
    public void WalkMovesTheActiveCharacterATenthAStepAndTurnsIt()
    {
        var game = Start();
        Play("d 10");
        // Ten steps of 0.1 give x = 1 to three decimals. The yaw range accepts a turn toward 90
        // degrees that has not finished.
        Assert.Equal(1f, game.Players[0].transform.position.x, 3);
        Assert.InRange(game.Players[0].transform.eulerAngles.y, 30f, 90f);
        // Only the active character moves, so companion 1 keeps its x of 1.
        Assert.Equal(1f, game.Players[1].transform.position.x);
    }

    [Fact]
    public void PickUpStacksBothCompanionsOnTheCarrier()
    {
        var game = Start();
        // The first "e" fills slot 0 with companion 1 and the second fills slot 1 with companion
        // 2.
        Play("e", "e", "wait 1");
        Assert.Equal(new[] { 1, 2 }, game.grop.PlayersStruct);
        var carrier = game.Players[0].transform.position.y;
        // The stacked heights are 0.821 and 1.621 above the carrier's y.
        Assert.Equal(carrier + 0.821f, game.Players[1].transform.position.y, 3);
        Assert.Equal(carrier + 1.621f, game.Players[2].transform.position.y, 3);
        Assert.True(game.Players[2].GetComponent<Unit>().Picked);
        Assert.False(game.Players[2].GetComponent<CapsuleCollider>().enabled);
        // With both companions stacked, the carrier's collider height is 2.4 and its animator's
        // "Bros" integer is 1.
        Assert.Equal(2.4f, game.Players[0].GetComponent<CapsuleCollider>().height, 3);
        Assert.Equal(1, game.Players[0].GetComponent<Animator>().GetInteger("Bros"));
    }

    [Fact]
    public void DropSetsTheCompanionDownAndItFallsBackToBePickedAgain()
    {
        var game = Start();
        var companion = game.Players[1];
        // "q" drops the stacked companion 2.01 above the carrier, empties the group and re-enables
        // its collider.
        Play("e", "q");
        Assert.True(game.grop.None);
        Assert.Equal(game.Players[0].transform.position.y + 2.01f, companion.transform.position.y, 3);
        Assert.False(companion.GetComponent<Unit>().Picked);
        Assert.True(companion.GetComponent<CapsuleCollider>().enabled);
        Assert.Equal(0, game.Players[0].GetComponent<Animator>().GetInteger("Bros"));
        // After the carrier walks one unit away and 40 waits pass, the companion has fallen to
        // about y = 0. The next "e" can then pick it up again.
        Play("d 10", "wait 40");
        Assert.InRange(companion.transform.position.y, -0.1f, 0.1f);
        Play("e");
        Assert.Equal(1, game.grop.PlayersStruct[0]);
    }

    [Fact]
    public void LeverFlipsTheHandleAndItsBlocks()
    {
        Start();
        var lever = Find("Lever").GetComponent<Switcher>();
        // "w 23" brings the carrier to the lever. Each "f" toggles Active, turns the handle to 45
        // or 315 degrees and hides or shows the first block.
        Play("w 23", "f");
        Assert.False(lever.Active);
        Assert.Equal(45f, lever.Krank.transform.localRotation.eulerAngles.y, 2);
        Assert.False(lever.Blocks[0].activeSelf);
        Play("f");
        Assert.True(lever.Active);
        Assert.Equal(315f, lever.Krank.transform.localRotation.eulerAngles.y, 2);
        Assert.True(lever.Blocks[0].activeSelf);
    }

    [Fact]
    public void TerminalTurnsTheLaserOffAndOnAndACompSetsItsPower()
    {
        Start();
        var laser = Find("Laser").GetComponent<Laser>();
        // Both companions are picked up before the walk to the terminal. The first "f" sets Power
        // to 0 and hides the particle object, while Ps keeps playing.
        Play("e", "e", "d 35", "f");
        Assert.Equal(0f, laser.Power);
        Assert.False(laser.Perticle.activeSelf);
        Assert.True(laser.Ps.isPlaying);
        Play("f");
        Assert.Equal(4f, laser.Power);
        Assert.True(laser.Perticle.activeSelf);
        // After the second "f", the line renderer's second point equals EndPos.
        Assert.Equal(laser.EndPos, laser.LR.positions[1]);
        var comp = Find("Comp").GetComponent<Comp>();
        Assert.Equal(8f, comp.Laser.Power);
        // The Comp's laser starts at power 8, and setting Active lowers it to 4 within one wait.
        comp.Active = true;
        Play("wait 1");
        Assert.Equal(4f, comp.Laser.Power);
    }

    [Fact]
    public void AttackWithCompanionOneBreaksTheBlock()
    {
        var game = Start();
        var block = Find("Block");
        // Only companion 1 is carried when "f" attacks, and the block is deactivated and cleared
        // from game.Block. The "Attack" flag is reset afterwards.
        Play("e", "s 28", "f");
        Assert.False(block.activeSelf);
        Assert.Null(game.Block);
        Assert.False(game.Players[1].transform.Find("player_2").GetComponent<Animator>().GetBool("Attack"));
    }

    [Fact]
    public void CubeFollowsTheCarrierWhileFIsHeld()
    {
        var game = Start();
        var cube = Find("Cube");
        // Holding "f" for 10 steps drags the cube into x -3.5 to -2.3. After release Follow is
        // false, and the cube stays put over five waits.
        Play("e", "a 23", "f 10");
        Assert.InRange(cube.transform.position.x, -3.5f, -2.3f);
        Assert.False(cube.GetComponent<CubeController>().Follow);
        var stopped = cube.transform.position;
        Play("wait 5");
        Assert.Equal(stopped, cube.transform.position);
    }

    [Fact]
    public void FloorButtonOpensItsDoorsWhilePressedAndClosesThemAfter()
    {
        Start();
        var button = Find("FloorButton").GetComponent<ButtonTester>();
        // The diagonal walk stands the carrier on the button: the door and its collider turn off,
        // the glow turns Green and the button sinks to z 0. Walking back with "sa 20" reverses all
        // three.
        Play("wd 50");
        Assert.False(button.Dors[0].Door.activeSelf);
        Assert.False(button.Dors[0].Col.enabled);
        Assert.Same(button.Green, button.Glow.material);
        Assert.Equal(0f, button.ButtonTransform.localPosition.z);
        Play("sa 20");
        Assert.True(button.Dors[0].Door.activeSelf);
        Assert.True(button.Dors[0].Col.enabled);
        Assert.Same(button.Red, button.Glow.material);
    }

    [Fact]
    public void ExitWithBothCompanionsLeadsThroughTheLevels()
    {
        Start();
        for (var level = 2; level <= 4; level++)
        {
            // Game is looked up again on each pass because each level has its own. Reaching the
            // exit deactivates the old level, empties the group and puts the new player under the
            // next level.
            var game = Object.FindObjectOfType<Game>();
            Play("e", "e", "sa 46");
            Assert.False(game.transform.parent.gameObject.activeSelf);
            Assert.True(game.grop.None);
            Assert.DoesNotContain(game.Players, p => p.GetComponent<Unit>().Picked);
            Assert.Same(Find("Level" + level), Object.FindObjectOfType<Game>().Players[0].transform.parent.parent.gameObject);
        }
    }

    [Fact]
    public void BindingsCacheTheBoundComponentsAndObjects()
    {
        Start();
        var binds = BindContainer.instance;
        // A cache can be read by object name, by component type under a name, or by a
        // ComponentBinds key.
        Assert.Same(Find("Menu"), binds.GetCache("Menu"));
        Assert.Same(binds.GetCache("UINotificationPivot").transform.Find("NotificationText").GetComponent<TextMeshProUGUI>(), binds.GetCache<TextMeshProUGUI>("NotificationText"));
        Assert.Same(Find("PlayButton").GetComponent<Button>(), binds.GetCache<Button>(ComponentBinds.menuplay));
    }

    [Fact]
    public void NotificationShowsAndHidesItsMessage()
    {
        Start();
        var notification = Find("UINotification").GetComponent<UINotification>();
        var pivot = BindContainer.instance.GetCache("UINotificationPivot");
        // The pivot stays hidden until SetNotification shows it at the given position with the
        // given text.
        Assert.False(pivot.activeSelf);
        notification.SetNotification("Hi", new Vector3(1, 2, 3));
        Assert.True(pivot.activeSelf);
        Assert.Equal(new Vector3(1, 2, 3), pivot.transform.position);
        Assert.Equal("Hi", BindContainer.instance.GetCache<TextMeshProUGUI>("NotificationText").text);
        notification.RemoveNotification();
        Assert.False(pivot.activeSelf);
    }

    [Fact]
    public void GameConfigWinsByDefault()
    {
        Start();
        IConfig config = MainConfig.instance.GameConfig;
        // The default game config has win set to true.
        Assert.True(config.config.win);
    }
}
