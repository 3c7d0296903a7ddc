/*
 * Checks ResLoad's level helpers against fixed level files. LoadMap and LoadMapFromInfo build a
 * map object, and the test compares its children and MapCpnt lists piece by piece.
 * LoadMapPathListByType lists map paths for a colour, and LoadMapPath draws one of them by weight.
 * Each test that keeps a map ends with Discard, which takes the map's MapCpnt handlers off the
 * shared GameRoot events before destroying it. Without that, later tests in the same in-process
 * collection would raise events into a destroyed map.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>ResLoad's level helpers, on the level files of tests/Data/Level.</summary>
[Collection("In-process game")]
public class LevelHelperTests
{
    /// <summary>
    /// GameRoot outlives every map. Unity's Object.Destroy only takes effect at the end of a frame,
    /// so the one-frame step lets it finish before the next test runs.
    /// </summary>
    static void Discard(GameObject map)
    {
        MapCpnt m = map.GetComponent<MapCpnt>();
        if (m != null)
        {
            World.Root.ChangeModeEvt -= m.ChangeMode;
            World.Root.MapChangeColorInstantly -= m.ChangeModeInstantly;
            World.Root.ResetWallScaleEvt -= m.ResetWallScale;
        }
        Object.Destroy(map);
        World.Frames(1);
    }

    [Fact]
    public void LoadMapHooksEachPieceWithItsGroup()
    {
        GameRoot root = World.Root;
        GameObject map = ResLoad.LoadMap("Level/Green/pieces");
        map.SetActive(false);
        MapCpnt m = map.GetComponent<MapCpnt>();
        Assert.Equal("pieces", map.name);
        Assert.Same(root.transform, map.transform.parent);
        Assert.Equal(new Vector3(5000, 0, 0), map.transform.localPosition);
        Assert.Equal(6, map.transform.childCount);

        // The walls are compared as an ordered list, so this also checks the order in which the
        // loader creates them.
        var walls = map.GetComponentsInChildren<WallCpnt>(true).Select(w => (Vector2)w.transform.localPosition).ToList();
        Assert.Equal(new List<Vector2> { new Vector2(-1017, 7.6f), new Vector2(7, 110) }, walls);
        Assert.Equal(new Vector2(-505, -359), (Vector2)m.spawnPoint[0].transform.localPosition);
        Assert.Equal(2, m.spawnPoint.Count);
        Assert.Equal(0, m.spawnPoint[1].group);
        PowerDownDoorCpnt door = Assert.Single(m.doors);
        Assert.Equal(3, door.group);
        Assert.Equal(new Vector2(-300.2f, 110), (Vector2)door.transform.localPosition);
        Assert.Equal(2, Assert.Single(m.keys).group);
        Discard(map);
    }

    [Fact]
    public void LoadMapFromInfoReadsTheWholeTypeNumber()
    {
        GameObject parent = new GameObject("InfoParent");
        GameObject map = ResLoad.LoadMapFromInfo("pieces_info", parent);
        Assert.Equal("pieces_info", map.name);
        Assert.Same(parent.transform, map.transform.parent);
        Assert.Equal(Vector3.zero, map.transform.localPosition);
        Assert.Equal(3, map.transform.childCount);
        Assert.Equal(2, map.GetComponentsInChildren<WallCpnt>().Length);
        SpawnPoint spawn = map.GetComponentInChildren<SpawnPoint>();
        Assert.Equal(new Vector2(-505, -359), (Vector2)spawn.transform.localPosition);
        Assert.Equal(0, spawn.group);
        Discard(parent);
    }

    [Fact]
    public void ColourListSkipsTheWeightMap()
    {
        // The expected list holds exactly these three paths, in this order, and no other file from
        // the Red folder.
        Assert.Equal(new List<string> { "Level/Red/red_a", "Level/Red/red_b", "Level/Red/red_never" },
            ResLoad.LoadMapPathListByType(MapType.Red));
    }

    [Fact]
    public void WeightPickNeverTakesAZeroRowAndSpreadsOverTheRowsNames()
    {
        // Seeding makes the 200 draws repeatable. The set must be exactly red_a and red_b, so
        // red_never, which the colour list does include, is never drawn.
        Random.InitState(19);
        var picks = new HashSet<string>();
        for (int i = 0; i < 200; i++) picks.Add(ResLoad.LoadMapPath(MapType.Red));
        Assert.Equal(new HashSet<string> { "Level/Red/red_a", "Level/Red/red_b" }, picks);
    }
}
