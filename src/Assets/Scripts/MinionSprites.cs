/*
 * Sets the SpriteRenderer on the same object to one of five pictures, one for each facing plus a
 * stopped pose; MonsterAnimations adds an attack pose, and no other state is kept.
 */
using UnityEngine;

public class MinionSprites : MonoBehaviour {

	public Sprite spriteUp, spriteRight, spriteDown, spriteLeft, spriteStop;

	public void AnimUp () {
		this.GetComponent<SpriteRenderer> ().sprite = this.spriteUp;
	}

	public void AnimRight () {
		this.GetComponent<SpriteRenderer> ().sprite = this.spriteRight;
	}

	public void AnimDown () {
		this.GetComponent<SpriteRenderer> ().sprite = this.spriteDown;
	}

	public void AnimLeft () {
		this.GetComponent<SpriteRenderer> ().sprite = this.spriteLeft;
	}

	public void AnimStop () {
		this.GetComponent<SpriteRenderer> ().sprite = this.spriteStop;
	}
}
