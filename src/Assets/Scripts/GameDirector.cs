/*
 * Referee logic that keeps score and decides the match. Checkpoint calls altarFallen and altarLost
 * to track held altars. Once per second, Update awards points and heals both gauges, then picks a
 * winner and loads the matching scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameDirector : MonoBehaviour {

	public MinionJaugeScript scr;
	public MinionJaugeScript scrDe;
	public byte targetPoints = 130;
	public float timerLimitMinutes = 3f;

	private System.DateTime dateLastDrop;
	private GameObject[] Minions;
	private byte ownedCPs;
	private byte minionPoints;
	private float time;
	private System.DateTime dateBegin;
	private System.DateTime dateLastScore;
	private int nbMinions;

	void Start () {
		this.Minions = GameObject.FindGameObjectsWithTag ("Minion");
		this.dateBegin = System.DateTime.Now;
		this.dateLastScore = System.DateTime.Now;
		this.dateLastDrop = System.DateTime.Now;
	}

	public void altarFallen() {
		this.ownedCPs += 1;
		Debug.Log ("CP captured");
	}

	public void altarLost() {
		this.ownedCPs -= 1;
		Debug.Log ("CP lost");
	}

	void Update () {
		// Each held altar adds one point per second: holding two altars reaches 130 points after
		// 65 seconds. scrDe gains 1 every tick regardless.
		if (System.DateTime.Now >= this.dateLastScore.AddSeconds(1)) {
			this.dateLastScore = System.DateTime.Now;
			this.minionPoints += this.ownedCPs;
			scr.heal (this.ownedCPs);
			scrDe.heal (1);
		}

		this.nbMinions = GameObject.FindGameObjectsWithTag ("Minion").Length;

		// The monster check comes first, so running out of time or minions beats a point total
		// reached in the same frame.
		if (System.DateTime.Now >= this.dateBegin.AddMinutes (this.timerLimitMinutes) || this.nbMinions == 0) {
			this.Winner (true);
		} else if (this.minionPoints >= this.targetPoints) {
			this.Winner (false);	
		}
	}

	public void Winner (bool isMonster) {
		if (isMonster) {
			GameObject.Find ("Main Camera").GetComponent<SoundDispenser> ().PlaySound (SoundDispenser.e_music.WIN_MONSTER);
			SceneManager.LoadScene ("WinMonster");
		} else {
			GameObject.Find ("Main Camera").GetComponent<SoundDispenser> ().PlaySound (SoundDispenser.e_music.WIN_MINIONS);
			SceneManager.LoadScene ("WinMinions");
		}
	}
}
