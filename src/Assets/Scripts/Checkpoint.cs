/*
 * Runs an altar that minions capture by standing on it. Outside callers use AddMinion and
 * RemoveMinion to keep the list of present minions and the countdown start. Update slides each
 * minion toward its slot and checks both timers. A capture notifies AltarAnimations, the camera's
 * SoundDispenser and the Referee's GameDirector, and an unload countdown releases the altar once
 * it is left empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class Checkpoint : MonoBehaviour {

	public GameObject position1, position2, position3, position4, position5;
	public GameObject spriteManager;
	[HideInInspector] public bool isCheckpointEnabled = false;
	private AltarAnimations spriteManagerScript;


	/// <summary>
	/// Start of whichever countdown is running: set when the first minion arrives, and again when
	/// the last minion leaves a captured altar.
	/// </summary>
	private System.DateTime dateLoadBegin;
	public float loadTime = 12f;
	public float unloadTime = 4f;
	public float bonusByMinions = 1f;
	public float minionSpeedToPos = 2f;
	private List<GameObject> listMinions = new List<GameObject>();
	private List<GameObject> listSlots = new List<GameObject>();
	private bool isCharging = true;


	void Awake () {
		listSlots.Add (position1);
		listSlots.Add (position2);
		listSlots.Add (position3);
		listSlots.Add (position4);
		listSlots.Add (position5);
		this.spriteManagerScript = spriteManager.GetComponent<AltarAnimations> ();
	}

	void Update () {
		if (listMinions.Count > 0) {
			MoveMinionsToPos ();
		}
		compareTime ();
	}

	void MoveMinionsToPos () {
		int i = 0;
		// The minion at list index i walks toward listSlots[i], so arrival order fixes each
		// minion's slot, and a destroyed entry still uses up its index.
		foreach (GameObject minion in listMinions) {
			if (minion) {
				// Dividing t by the remaining distance makes each step about minionSpeedToPos *
				// deltaTime long: at distance 4, speed 2 and deltaTime 0.02, t is 0.01 and the
				// minion moves 0.04 units.
				minion.transform.position = Vector3.Lerp (minion.transform.position, listSlots [i].transform.position, Time.deltaTime * minionSpeedToPos / (Vector3.Distance(minion.transform.position, listSlots [i].transform.position) / 1));
			}
			i++;
		}
	}

	void compareTime () {
		// Every present minion cuts the charge time by bonusByMinions: with loadTime 12 and three
		// minions, capture fires 9 seconds after the first arrival.
		if (!this.isCheckpointEnabled && this.isCharging && this.listMinions.Count > 0 && System.DateTime.Now >= this.dateLoadBegin.AddSeconds (this.loadTime - (this.bonusByMinions * this.listMinions.Count))) {
			this.spriteManagerScript.Charged ();
			this.isCheckpointEnabled = true;
			GameObject.Find ("Main Camera").GetComponent<SoundDispenser> ().PlaySound (SoundDispenser.e_music.ALTAR);
			GameObject.Find ("Referee").GetComponent<GameDirector> ().altarFallen();
		}
		// Runs only after the last minion has left a captured altar; a minion that returns sets
		// isCharging back to true and cancels the release.
		if (this.isCheckpointEnabled && !this.isCharging && System.DateTime.Now >= this.dateLoadBegin.AddSeconds (this.unloadTime)) {
			this.spriteManagerScript.NotCharging ();
			this.isCheckpointEnabled = false;
			GameObject.Find ("Referee").GetComponent<GameDirector> ().altarLost();
		}
	}

	public void AddMinion(GameObject newMinion) {
		this.listMinions.Add(newMinion);
		this.spriteManagerScript.Charging ();
		this.isCharging = true;
		// The timer restarts only when the count goes from zero to one, so later arrivals shorten
		// the charge without resetting it.
		if (this.listMinions.Count == 1) {
			this.dateLoadBegin = System.DateTime.Now;
		}
	}

	public void RemoveMinion(GameObject minion) {
		foreach (GameObject m in this.listMinions) {
			if (m == minion) {
				this.listMinions.Remove (m);
				if (this.listMinions.Count <= 0 && !this.isCheckpointEnabled) {
					this.spriteManagerScript.NotCharging ();
					this.isCharging = false;
				} else if (this.listMinions.Count <= 0 && this.isCheckpointEnabled) {
					this.dateLoadBegin = System.DateTime.Now;
					this.isCharging = false;
				}
				
				return;
			}
		}
	}

	public void KillAllMinions() {
		foreach (GameObject m in this.listMinions) {
			GameObject.Find ("MinionManager").GetComponent<MinionManager> ().RemoveMinion(m);
			Destroy(m);
		}
		this.listMinions.Clear ();
	}
}
