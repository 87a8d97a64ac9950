/*
 * Plays a sound effect for each e_music value through one shared AudioSource. Checkpoint calls it
 * for altar captures and GameDirector for the two endings.
 */
using UnityEngine;

public class SoundDispenser : MonoBehaviour {

	public AudioSource sourceEffects;

	public enum e_music { MONSTER_SPAWN, MONSTER_EATING, YELL1, YELL2, DYING, ALTAR, WIN_MONSTER, WIN_MINIONS}

	public AudioClip minionCry1;
	public AudioClip minionCry2;
	public AudioClip minionDying;
	public AudioClip monsterSpawn;
	public AudioClip monsterEating;
	public AudioClip altarActivated;
	public AudioClip winMonster;
	public AudioClip winMinions;

	public void PlaySound (e_music newMusic) {
		Debug.Log ("new sound : " + newMusic);
		switch (newMusic) {
			case e_music.MONSTER_SPAWN :
				// PlayOneShot overlaps clips on the same source instead of cutting off the one
				// already playing.
				this.sourceEffects.PlayOneShot (this.monsterSpawn);
				break;
			case e_music.MONSTER_EATING :
				this.sourceEffects.PlayOneShot (this.monsterEating);
				break;
			case e_music.YELL1 :
				this.sourceEffects.PlayOneShot (this.minionCry1);
				break;
			case e_music.YELL2 :
				this.sourceEffects.PlayOneShot (this.minionCry2);
				break;
			case e_music.DYING :
				this.sourceEffects.PlayOneShot (this.minionDying);
				break;
			case e_music.ALTAR :
				this.sourceEffects.PlayOneShot (this.altarActivated);
				break;
			case e_music.WIN_MONSTER :
				this.sourceEffects.PlayOneShot (this.winMonster);
				break;
			case e_music.WIN_MINIONS :
				this.sourceEffects.PlayOneShot (this.winMinions);
				break;
		}
	}
}
