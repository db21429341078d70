/*
 * Singleton of scene layout and animation settings. The field initializers are only defaults, and
 * values saved in the scene replace them. The per-color animation play offsets default to 0.
 */
using UnityEngine;

public class SceneParameters : GenericSingletonMonoBehaviour<SceneParameters>
{
	[Header("Sizes")]
	public int tileSizeByPixels = 110;
	public int blockSizeByPixels = 90;

	[Header("Durations")]
	public float blockExplodeTweenDuration = 0.2f;
	public float blockMoveTweenDuration = 0.25f;
	public float blockAnimationPlayDelayMin = 4f;
	public float blockAnimationPlayDelayMax = 8f;

	public float animationPlayOffsetBlockColorTypeA;
	public float animationPlayOffsetBlockColorTypeB;
	public float animationPlayOffsetBlockColorTypeC;
	public float animationPlayOffsetBlockColorTypeD;
	public float animationPlayOffsetBlockColorTypeE;
}
