/*
 * Builds a small map and role world on the shared World.Root and drives MapMgr, the role states
 * and GameRoot.SwapRole directly, with no player loop. Maps() creates ten inactive map objects
 * under the root once per process and then runs MapMgr.Init to completion. The map tests start
 * from ClearMaps, since the cached list and MapMgr's statics outlive each test. Role() builds a
 * role with its component disabled, so its state changes only when a test calls OnUpdate. The
 * collection attribute keeps these tests from running beside other in-process tests that share the
 * same statics.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules a run rests on: MapMgr's stacking, recycling and replacing, the role states, the swap conditions.</summary>
[Collection("In-process game")]
public class RunRuleTests
{
    /// <summary>
    /// Cached for the whole process and null until the first Maps() call, so every test reuses the
    /// same ten objects.
    /// </summary>
    static List<GameObject> maps;

    static List<GameObject> Maps()
    {
        if (maps != null) return maps;
        // Reading World.Root builds the shared scene on first use, so the maps have a parent
        // before MapMgr.Init runs.
        GameRoot root = World.Root;
        maps = new List<GameObject>();
        // The replace test reads the map type back from the name's prefix ("red").
        foreach (string name in new[] { "initial_a", "green_a", "green_b", "green_c", "green_d", "green_e", "red_a", "red_b", "red_c", "red_d" })
        {
            GameObject map = new GameObject(name);
            map.AddComponent<MapCpnt>();
            map.transform.SetParent(root.transform, false);
            // Maps start inactive; Visible() treats only active maps as part of the stack.
            map.SetActive(false);
            maps.Add(map);
        }
        // World.Run steps the coroutine, and any nested enumerators it yields, synchronously to
        // the end.
        World.Run(MapMgr.Init());
        return maps;
    }

    static List<GameObject> Visible()
    {
        return Maps().FindAll(m => m.activeSelf);
    }

    [Fact]
    public void MapsStackAndTheLowestOfFourIsRecycled()
    {
        Maps();
        // ClearMaps first, because earlier tests may have left maps active.
        MapMgr.ClearMaps();
        MapMgr.SpawnMap(MapType.Initial);
        for (int i = 0; i < 3; i++) MapMgr.SpawnMap(MapType.Green);
        List<GameObject> four = Visible();
        Assert.Equal(4, four.Count);
        // The stack is spaced 1024 apart: the initial map at -512, then greens at 512, 1536 and
        // 2560.
        Assert.Contains(-512f, four.ConvertAll(m => m.transform.localPosition.y));
        Assert.Contains(2560f, four.ConvertAll(m => m.transform.localPosition.y));
        GameObject initial = Maps()[0];

        // A fifth spawn recycles the lowest map: the initial map goes inactive and is parked at x
        // 5000, and the new map lands at 2560 + 1024 = 3584.
        MapMgr.SpawnMap(MapType.Green);
        Assert.Equal(4, Visible().Count);
        Assert.False(initial.activeSelf);
        Assert.Equal(5000f, initial.transform.localPosition.x);
        Assert.Contains(3584f, Visible().ConvertAll(m => m.transform.localPosition.y));
        MapMgr.ClearMaps();
        Assert.Empty(Visible());
    }

    [Fact]
    public void ReplacingKeepsTheMapsBelowAndTheirPlaces()
    {
        Maps();
        MapMgr.ClearMaps();
        MapMgr.SpawnMap(MapType.Initial);
        MapMgr.SpawnMap(MapType.Green);
        MapMgr.SpawnMap(MapType.Green);
        // With the initial map at -512, the greens sit at 512 and 1536, so this picks the lower
        // green.
        GameObject lowestGreen = Visible().Find(m => m.transform.localPosition.y == 512f);
        // Replacing at the 512 map keeps it and the map below it, and puts a red map at 1536 in
        // place of the green above; the count stays 3.
        MapMgr.ReplaceNewMap(MapType.Red, lowestGreen);
        List<GameObject> now = Visible();
        Assert.Equal(3, now.Count);
        Assert.True(lowestGreen.activeSelf);
        GameObject top = now.Find(m => m.transform.localPosition.y == 1536f);
        Assert.StartsWith("red", top.name);
        MapMgr.ClearMaps();
    }

    static RoleCpnt Role(string name, float x)
    {
        // The role is placed at y 5000 and scaled by 102, and its component is disabled, so only
        // the test's OnUpdate calls change its state.
        GameObject go = Object.Instantiate(Resources.Load<GameObject>("Prefab/Role/" + name));
        go.transform.SetParent(World.Root.transform, false);
        go.transform.localPosition = new Vector3(x, 5000, 0);
        go.transform.localScale = Vector3.one * 102;
        RoleCpnt role = go.GetComponent<RoleCpnt>();
        role.enabled = false;
        return role;
    }

    [Fact]
    public void RoleStatesFollowTheSpeedAndStopAtAWall()
    {
        RoleCpnt role = Role("CatWhite", -3000);
        // With x speed 2, the first update moves from idle to horizontal move and plays the "move"
        // animation.
        role.curState = new RoleIdle(role, null);
        role.curSpeedX = 2;
        role.curState.OnUpdate();
        Assert.IsType<RoleHorizontalMove>(role.curState);
        Assert.Equal("move", role.skAnim.AnimationName);

        role.curSpeedX = 0;
        role.curSpeedY = 2;
        role.curState.OnUpdate();
        Assert.IsType<RoleVerticalMove>(role.curState);

        GameObject wall = Object.Instantiate(Resources.Load<GameObject>("Prefab/Wall/Wall"));
        wall.transform.SetParent(role.transform.parent, false);
        // The wall is set 59.4 + 102.4 = 161.8 units above the role, close enough that the next
        // update ends the vertical move in idle with y speed 0.
        wall.transform.localPosition = role.transform.localPosition + new Vector3(0, 59.4f + 102.4f, 0);
        role.curState.OnUpdate();
        Assert.IsType<RoleIdle>(role.curState);
        Assert.Equal(0, role.curSpeedY);
        wall.SetActive(false);
        role.gameObject.SetActive(false);
    }

    [Fact]
    public void SwapNeedsBothRolesFreeControllableAndCooledDown()
    {
        GameRoot root = World.Root;
        root.roleMain = Role("CatWhite", -505);
        root.roleOff = Role("CatBlack", 505);
        root.SetSwapable(true);
        Vector3 white = root.roleMain.transform.position, black = root.roleOff.transform.position;

        // Three blocked cases in turn (partner in a vortex, main role not controllable, not
        // swapable), each leaving roleMain where it was.
        root.roleOff.isInVortex = true;
        root.SwapRole();
        Assert.Equal(white, root.roleMain.transform.position);

        root.roleOff.isInVortex = false;
        root.roleMain.isControlable = false;
        root.SwapRole();
        Assert.Equal(white, root.roleMain.transform.position);

        root.roleMain.isControlable = true;
        root.SetSwapable(false);
        root.SwapRole();
        Assert.Equal(white, root.roleMain.transform.position);

        root.SetSwapable(true);
        root.SwapRole();
        // A successful swap exchanges the two positions and plays the swap clip.
        Assert.Equal(black, root.roleMain.transform.position);
        Assert.Equal(white, root.roleOff.transform.position);
        Assert.Equal("audioSwapSFX", AudioMgr.curClip.name);

        // SetSwapable is not called again, so the swap itself leaves the pair unswapable and this
        // second call does nothing.
        root.SwapRole();
        Assert.Equal(black, root.roleMain.transform.position);
        root.roleMain.gameObject.SetActive(false);
        root.roleOff.gameObject.SetActive(false);
    }
}
