/// <summary>
/// 方块类型
/// Level files store the number, so values are fixed; add new types at the end.
/// </summary>
public enum CubeType
{
    None = 0,
    Wall = 1,
    PowerColor = 2,
    PowerDownDoor = 3,
    PowerDownDoorKey = 4,
    PowerDownBlockInstant = 5,
    PowerDownBlockInstantTrigger = 6,
    PowerDownBlockContinuely = 7,
    PowerDownBlockContinuelyTriger = 8,
    PowerVortex = 9,
    PowerVortexAnticolckwise = 10,
    PowerUpFlowerWall = 11,
    PowerUpFlowerLight = 12,
    PowerDownBlockLaserWhite = 13,
    PowerDownBlockLaserBlack = 14,
    Coin = 15,
    SpawnPoint = 16,
}
