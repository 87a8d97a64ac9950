/*
 * Swaps the SpriteRenderer on the same object among three altar pictures, one method for each;
 * each call only replaces the sprite.
 */
using UnityEngine;

public class AltarAnimations : MonoBehaviour {

	public Sprite spriteCharging, spriteCharged, spriteNotCharging;

	public void Charging () {
		this.GetComponent<SpriteRenderer> ().sprite = this.spriteCharging;
	}

	public void Charged () {
		this.GetComponent<SpriteRenderer> ().sprite = this.spriteCharged;
	}

	public void NotCharging () {
		this.GetComponent<SpriteRenderer> ().sprite = this.spriteNotCharging;
	}
}
