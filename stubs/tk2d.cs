// Stand-in for the 2D Toolkit sprite renderer: a sprite records which sprite of its collection it shows;
// nothing is drawn.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : UnityEngine.Object {
	public string[] spriteNames;
	public int GetSpriteIdByName (string name) { return Array.IndexOf(spriteNames, name); }
}

public class tk2dSprite : MonoBehaviour {
	public tk2dSpriteCollectionData Collection;
	public int spriteId, SortingOrder;
	public void SetSprite (int newSpriteId) { spriteId = newSpriteId; }
}
