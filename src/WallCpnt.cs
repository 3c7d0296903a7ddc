/*
 * Wall cube that replays its Animation component's default clip every time it is enabled.
 */
using UnityEngine;

public class WallCpnt : CubeCpnt
{
	//墙体穿过的指定
    public SpriteRenderer sprite;

	private void OnEnable()
	{
		ChangeColorInstantly();
	}

    /// <summary>
    /// 外部不能调用ChangeColor，会变白
    /// 所以另做一个方法来用于初始化
    /// </summary>
	public void ChangeColorInstantly()
	{
		GetComponent<Animation>().Play();
	}
}
