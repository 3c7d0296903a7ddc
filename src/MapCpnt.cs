/*
 * Sets up one map segment each time it is enabled. Colour pickups are shown or hidden depending on
 * MapMgr.mapSiteIndex. For each hazard kind, one random candidate is picked from its list, the
 * rest are deactivated, and the chosen pieces are wired together: key to door, trigger to instant
 * block, trigger to continuous block, vortex entry to exit, and flower light to its walls.
 * OnDisable removes the door and instant-block event handlers so the pair chosen last time does
 * not stay hooked up. Every frame, Update copies GameRoot.instance.wallColor onto the sprites of
 * all child walls.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapCpnt : MonoBehaviour {
    #region ---------- vars ----------
    /// <summary>
    /// These single references hold the pieces currently chosen. OnEnable overwrites them whenever
    /// the matching lists are non-empty, and OnDisable clears key/door and
    /// instantBlock/instantBlockTrigger.
    /// </summary>
    public PowerDownDoorKeyCpnt key;
    public PowerDownDoorCpnt door;
    public PowerDownBlockInstant instantBlock;
    public PowerDownBlockInstantTrigger instantBlockTrigger;
    public PowerDownBlockContinuely continuelyBlock;
    public PowerDownBlockContinuelyTriger continuelyBlockTrigger;
    public PowerUpFlowerLight flowerLight;

    /// <summary>
    /// These are shown only on sites where mapSiteIndex % 3 == 1.
    /// </summary>
    public List<PowerColorCpnt> powerColors = new List<PowerColorCpnt>();

    #region ---------- power 路径列表块 ----------
    public List<PowerDownBlockLaserGroupBlack> blackLasers = new List<PowerDownBlockLaserGroupBlack>();
    public List<PowerDownBlockLaserGroupWhite> whiteLasers = new List<PowerDownBlockLaserGroupWhite>();
    public List<SpawnPoint> spawnPoint = new List<SpawnPoint>();
    public List<PowerDownDoorKeyCpnt> keys = new List<PowerDownDoorKeyCpnt>();
    public List<PowerDownDoorCpnt> doors = new List<PowerDownDoorCpnt>();
    public List<PowerDownVortex> vortex_in = new List<PowerDownVortex>();
    public List<PowerDownVortex> vortex_out = new List<PowerDownVortex>();
    public List<PowerDownBlockInstant> instantBlocks = new List<PowerDownBlockInstant>();
    public List<PowerDownBlockInstantTrigger> instantBlockTriggers = new List<PowerDownBlockInstantTrigger>();
    public List<PowerDownBlockContinuely> continuelyBlocks = new List<PowerDownBlockContinuely>();
    public List<PowerDownBlockContinuelyTriger> continuelyBlockTriggers = new List<PowerDownBlockContinuelyTriger>();
    public List<PowerUpFlowerWall> flowerWalls = new List<PowerUpFlowerWall>();
    #endregion

    /// <summary>
    /// Start fills this, and Unity runs Start after the first OnEnable and before the first Update.
    /// Update reads element 0, so the map needs at least one WallCpnt child.
    /// </summary>
    private WallCpnt[] wallArray;   //地图中所有墙
    #endregion
    #region ---------- charge ----------
    private void Start() {
        wallArray = GetComponentsInChildren<WallCpnt>();
    }
    #endregion
    #region ---------- events ----------
    /// <summary>
    /// The three events are raised only through the public methods below, which check for null
    /// first. Raising an event that has no subscribers would throw.
    /// </summary>
    public delegate void VoidFunc();
    public event VoidFunc ChangeColor;
    public event VoidFunc ChangeColorInstantly;
    public event VoidFunc ResetScale;
    #endregion
    #region ---------- protected ----------
    private void Update() {
        // Only the first wall is compared, as a cheap test that relies on all walls sharing one
        // colour. If the first wall is blue and wallColor is red, every wall is repainted red in
        // that frame, and later frames do nothing.
        if (wallArray[0].sprite.color != GameRoot.instance.wallColor) {
            for (int i = 0; i < wallArray.Length; i++) {
                wallArray[i].sprite.color = GameRoot.instance.wallColor;
            }
        }
    }
    #endregion

    #region ---------- com ----------
    /// <summary>
    /// This runs on every activation, so each time the segment is re-enabled its door, block,
    /// vortex and colour choices are rolled again.
    /// </summary>
    private void OnEnable() {
        ConfigPowerColor();
        ConfigPowerDoorNKey();
        ConfigPowerDownBlockInstant();
        ConfigPowerDownBlockContinuely();
        ConfigPowerDownVortex();
        ConfigPowerUpFlower();
    }
    private void OnDisable() {
        // door and key are only ever assigned together, so checking both keeps the removal matched
        // to the subscription made in ConfigPowerDoorNKey.
        if (door != null && key != null) {
            key.keyEvent -= door.OpenDoor;
            door = null;
            key = null;
        }
        if (instantBlock != null && instantBlockTrigger != null) {
            instantBlockTrigger.eventTrigger -= instantBlock.OpenDoor;
            instantBlock = null;
            instantBlockTrigger = null;
        }
    }

    #region ---------- 墙变色相关函数 ----------
    /// <summary>
    /// 角色转弯驱动
    /// </summary>
    public void ChangeMode() {
        if (ChangeColor != null) {
            ChangeColor();
        }
    }
    public void ResetWallScale()  {
        if (ResetScale != null) {
            ResetScale();
        }
    }
    public void ChangeModeInstantly() {
        if (ChangeColorInstantly != null) {
            ChangeColorInstantly();
        }
    }
    #endregion

    #region ---------- 机关构造相关函数 ----------
    private void ConfigPowerColor() {
        if (powerColors.Count > 0) {
            // For example, indices 1, 4 and 7 show the pickups, while 0, 2, 3 and 5 hide them.
            if (MapMgr.mapSiteIndex % 3 == 1) {
                for (int i = 0; i < powerColors.Count; i++) {
                    powerColors[i].gameObject.SetActive(true);
                }
            } else {
                for (int i = 0; i < powerColors.Count; i++) {
                    powerColors[i].gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Hides every pickup, whatever the site index.
    /// </summary>
    public void HidePowerColors() {
        for (int i = 0; i < powerColors.Count; i++) {
            powerColors[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Nothing changes unless both lists have entries. If either is empty, every door and key keeps
    /// whatever active state it had.
    /// </summary>
    private void ConfigPowerDoorNKey() {
        if (doors.Count > 0 && keys.Count > 0) {
            for (int i = 0; i < doors.Count; i++) {
                doors[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < keys.Count; i++) {
                keys[i].gameObject.SetActive(false);
            }

            // The integer Random.Range excludes its upper bound, so with three doors the index is
            // 0, 1 or 2. The door and the key are picked independently.
            door = doors[Random.Range(0, doors.Count)];
            key = keys[Random.Range(0, keys.Count)];

            door.gameObject.SetActive(true);
            //重置spine动画播放
            door.transform.GetChild(0).GetChild(0).GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
            key.gameObject.SetActive(true);

            // This pairs with the -= in OnDisable. Without that removal, a key used earlier would
            // still open a door that is no longer chosen.
            key.keyEvent += door.OpenDoor;
        }
    }
    private void ConfigPowerDownBlockInstant() {
        if (instantBlocks.Count > 0 && instantBlockTriggers.Count > 0) {
            for (int i = 0; i < instantBlocks.Count; i++) {
                instantBlocks[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < instantBlockTriggers.Count; i++) {
                instantBlockTriggers[i].gameObject.SetActive(false);
            }

            instantBlock = instantBlocks[Random.Range(0, instantBlocks.Count)];
            instantBlockTrigger = instantBlockTriggers[Random.Range(0, instantBlockTriggers.Count)];

            instantBlock.gameObject.SetActive(true);
            //重置spine动画播放
            instantBlock.transform.GetChild(0).GetChild(0).GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
            instantBlockTrigger.gameObject.SetActive(true);

            // This is subscribed in the same way as the key and door, and OnDisable removes it in
            // the same way.
            instantBlockTrigger.eventTrigger += instantBlock.OpenDoor;
        }
    }
    private void ConfigPowerDownBlockContinuely() {
        if (continuelyBlocks.Count > 0 && continuelyBlockTriggers.Count > 0) {
            for (int i = 0; i < continuelyBlocks.Count; i++) {
                continuelyBlocks[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < continuelyBlockTriggers.Count; i++) {
                continuelyBlockTriggers[i].gameObject.SetActive(false);
            }

            continuelyBlock = continuelyBlocks[Random.Range(0, continuelyBlocks.Count)];
            continuelyBlockTrigger = continuelyBlockTriggers[Random.Range(0, continuelyBlockTriggers.Count)];

            continuelyBlock.gameObject.SetActive(true);
            continuelyBlockTrigger.gameObject.SetActive(true);
            // This pair is linked by a direct field reference rather than an event, so OnDisable
            // has nothing to unsubscribe for it.
            continuelyBlockTrigger.block = continuelyBlock;
        }
    }
    private void ConfigPowerDownVortex() {
        // If either side has no candidates, the vortices are left untouched.
        if (vortex_in.Count == 0 || vortex_out.Count == 0) {
            return;
        }

        for (int i = 0; i < vortex_in.Count; i++) {
            vortex_in[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < vortex_out.Count; i++) {
            vortex_out[i].gameObject.SetActive(false);
        }

        PowerDownVortex cur_vortex_in = vortex_in[Random.Range(0, vortex_in.Count)];
        PowerDownVortex cur_vortex_out = vortex_out[Random.Range(0, vortex_out.Count)];

        cur_vortex_in.gameObject.SetActive(true);
        cur_vortex_out.gameObject.SetActive(true);

        // Each vortex points at the other, so travel works in both directions between the chosen
        // pair.
        cur_vortex_in.target_Vortex = cur_vortex_out.gameObject.transform;
        cur_vortex_out.target_Vortex = cur_vortex_in.gameObject.transform;
    }
    /// <summary>
    /// Without a flower light, the walls are not reverted either.
    /// </summary>
    private void ConfigPowerUpFlower() {
        if (flowerLight == null) {
            return;
        }

        flowerLight.gameObject.SetActive(true);
        flowerLight.Revert();

        for (int i = 0; i < flowerWalls.Count; i++) {
            flowerWalls[i].Revert();
        }
        // This hands the whole wall list to the light, including walls that were only reverted and
        // not otherwise filtered.
        flowerLight.specialCube = flowerWalls;
    }
    private void ConfigLaser() {
    }
    #endregion
    #endregion
}
