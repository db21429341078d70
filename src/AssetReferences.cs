/*
 * Inspector-filled singleton that holds the sprites and animator controllers other code looks up
 * at runtime: one block sprite and one minion controller for each color type A to E, plus the two
 * sound button states.
 */
using UnityEngine;

public class AssetReferences : GenericSingletonMonoBehaviour<AssetReferences>
{
	[Header("Block Color Type Sprites")]
	public Sprite blockColorTypeA;
	public Sprite blockColorTypeB;
	public Sprite blockColorTypeC;
	public Sprite blockColorTypeD;
	public Sprite blockColorTypeE;

	[Header("UI Sprites")]
	public Sprite soundButtonOn;
	public Sprite soundButtonOff;

	[Header("Minion Animation Controllers")]
	public RuntimeAnimatorController minionTypeA;
	public RuntimeAnimatorController minionTypeB;
	public RuntimeAnimatorController minionTypeC;
	public RuntimeAnimatorController minionTypeD;
	public RuntimeAnimatorController minionTypeE;
}
