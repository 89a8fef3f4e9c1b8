/*
 * Checks the rules underneath the jobs: how Group fills and empties slots, and how BindContainer
 * keys and caches bindings. It also covers the walk directions and the conditions under which
 * pick-up, lever, laser and exit refuse to act.
 */
using System;
using Sources.Logic;
using TMPro;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void GroupFillsTheLowestSlotAndEmptiesTheHighest()
    {
        var group = new Group();
        Assert.True(group.None);
        // Otcep on an empty group returns -1.
        Assert.Equal(-1, group.Otcep());
        group.Zacep(2);
        group.Zacep(1);
        // Zacep(0) on a full group changes nothing. Otcep then returns 1, and the next Zacep lands
        // in slot 1, so the highest slot was emptied.
        group.Zacep(0);
        Assert.Equal(new[] { 2, 1 }, group.PlayersStruct);
        Assert.True(group.Full);
        Assert.Equal(1, group.Otcep());
        Assert.False(group.Full);
        Assert.False(group.None);
        group.Zacep(0);
        Assert.Equal(new[] { 2, 0 }, group.PlayersStruct);
    }

    [Fact]
    public void BindKeysUseIdOrNameAndKeepTheFirstOfADuplicate()
    {
        Engine.Reset();
        // The first object's Id is blank, so its key comes from its name, "Named"; the second
        // object's Id repeats that key. Activating the container logs "Wrong Path".
        var named = Bound("Named", " ", false);
        var duplicate = Bound("Other", "Named", true);
        var camera = Bound("Camera", "MainCamera", true);
        var container = new GameObject("BindContainer");
        container.SetActive(false);
        var binds = container.AddComponent<BindContainer>();
        binds.BindConfig = ScriptableObject.CreateInstance<ScriptableBindConfig>();
        Assert.Contains("Wrong Path", Log(() => container.SetActive(true)));
        // The component cache keeps the first object's component under "Named". The object cache
        // holds the second object, because the first does not bind its object.
        Assert.Same(named.GetComponent<TextMeshProUGUI>(), binds.GetCache<TextMeshProUGUI>("Named"));
        Assert.Same(duplicate, binds.GetCache("Named"));
        Assert.Same(camera, binds.GetCache(ComponentBinds.MainCamera));
        Assert.Same(camera.GetComponent<TextMeshProUGUI>(), binds.GetCache<TextMeshProUGUI>(ComponentBinds.MainCamera));
        // Unknown keys give null from both lookups.
        Assert.Null(binds.GetCache("Missing"));
        Assert.Null(binds.GetCache<TextMeshProUGUI>("Missing"));
    }

    /// <summary>
    /// Builds an object with a BindSystemComponent that has the given Id, binds its own object when
    /// bindObject is set, and holds one TextMeshProUGUI.
    /// </summary>
    private static GameObject Bound(string name, string id, bool bindObject)
    {
        var bound = new GameObject(name);
        var bind = bound.AddComponent<BindSystemComponent>();
        bind.Id = id;
        bind._gameObject = bindObject;
        bind._components = new Component[] { bound.AddComponent<TextMeshProUGUI>() };
        return bound;
    }

    [Theory]
    [InlineData("w", 0, 1, 0)]
    [InlineData("s", 0, -1, 180)]
    [InlineData("d", 1, 0, 90)]
    [InlineData("a", -1, 0, 270)]
    [InlineData("wd", 1, 1, 45)]
    [InlineData("wa", -1, 1, 315)]
    [InlineData("sd", 1, -1, 135)]
    [InlineData("sa", -1, -1, 225)]
    public void WalkKeysMoveAndTurnTowardTheirWay(string keys, int x, int z, float yaw)
    {
        var player = Start().Players[0].transform;
        // Forty steps of 0.1 give 4 units. A diagonal splits them evenly, so each axis moves 4 /
        // √2 ≈ 2.828.
        Play(keys + " 40");
        var step = 4f / MathF.Sqrt(x * x + z * z);
        Assert.Equal(x * step, player.position.x, 3);
        Assert.Equal(z * step, player.position.z, 3);
        // The yaw difference is wrapped into -180 to 180. For example, yaw 350 against 0 gives
        // (350 + 540) % 360 - 180 = -10, which lies inside the ±20 tolerance.
        Assert.InRange((player.eulerAngles.y - yaw + 540) % 360 - 180, -20, 20);
    }

    [Fact]
    public void UseNeitherMovesNorTurns()
    {
        var player = Start().Players[0];
        // The Use button, even when followed by five "e" steps, leaves position and yaw at 0.
        player.GetComponent<Movement>().MoveTo(ButtonsHandler.Buttons.Use);
        Play("e 5");
        Assert.Equal(0f, player.transform.position.x);
        Assert.Equal(0f, player.transform.position.z);
        Assert.Equal(0f, player.transform.eulerAngles.y);
    }

    [Fact]
    public void AYellowBlockNearbyCancelsPickUpUnlessACompanionIsClose()
    {
        var game = Start();
        // A yellow block 2 units behind cancels the pick-up. Once companion 1 is moved within 0.2,
        // the same "e" succeeds.
        Find("BlockYellow").transform.position = new Vector3(0, 0.5f, -2);
        Play("e");
        Assert.True(game.grop.None);
        game.Players[1].transform.position = new Vector3(0.2f, 0, 0);
        Play("e");
        Assert.Equal(1, game.grop.PlayersStruct[0]);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void TheLeverRefusesWithCompanionOneOrTwoStacked(int companion)
    {
        var game = Start();
        Play("w 23");
        // Zacep stacks the companion directly, without a pick-up, before the lever is tried.
        game.grop.Zacep(companion);
        Play("f");
        Assert.True(Find("Lever").GetComponent<Switcher>().Active);
    }

    [Fact]
    public void TheLaserRefusesWithoutCompanionTwo()
    {
        Start();
        Play("e", "d 35");
        // Without companion 2 the terminal logs the refusal, and Power stays 4.
        Assert.Contains("CantOpen Needochkarik", Log(() => Play("f")));
        Assert.Equal(4f, Find("Laser").GetComponent<Laser>().Power);
    }

    [Fact]
    public void TheBeamEndsBehindTheLaserOrAheadWhenRotated()
    {
        Start();
        var laser = Find("Laser").GetComponent<Laser>();
        Play("wait 1");
        // The vectors are compared through ToString, so only their rounded form must match. Rotate
        // flips the end's z from -3.2 to 3.2.
        Assert.Equal(new Vector3(8 - 4 * 0.77f, 1, -3.2f).ToString(), laser.EndPos.ToString());
        Assert.Equal(3.5f, laser.Col.size.z);
        Assert.Equal(-1.25f, laser.Col.center.z);
        laser.Rotate = true;
        Play("wait 1");
        Assert.Equal(new Vector3(8 - 4 * 0.77f, 1, 3.2f).ToString(), laser.EndPos.ToString());
    }

    [Fact]
    public void TheExitRefusesWithoutAFullGroup()
    {
        var game = Start();
        // With only one companion the exit does not end the level, and Level1 stays active.
        Play("e", "sa 46");
        Assert.False(game.EndPos.End);
        Assert.True(Find("Level1").activeSelf);
    }
}
