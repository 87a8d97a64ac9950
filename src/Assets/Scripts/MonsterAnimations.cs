using UnityEngine;

// Les memes sprites que les minions, plus l'attaque
public class MonsterAnimations : MinionSprites {

	public Sprite spriteAttack;

	public void Attack () {
		this.GetComponent<SpriteRenderer> ().sprite = this.spriteAttack;
	}
}
