/*
 * Sets this object's material texture to texNew once, at start.
 */
using UnityEngine;

public class ChangeTexture : MonoBehaviour {
    public Material matNew;
    public Texture texNew;
 
    void Start () {
			this.renderer.material.mainTexture = texNew;
    }
}
