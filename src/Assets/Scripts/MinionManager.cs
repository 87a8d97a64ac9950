/*
 * Tracks the minions and which one the minion player controls, and slides a cursor object after
 * it. Gamepad calls the focus and input methods, Checkpoint's KillAllMinions calls RemoveMinion,
 * and an empty list hands the win to the monster.
 */
using System.Collections.Generic;
using UnityEngine;

public class MinionManager : MonoBehaviour {

	public GameObject prefabCursorFocus;
	public float cursorFocusSpeed = 5.0f;

	private GameObject focusedMinion;
	private GameObject cursorFocus;

	private List<GameObject> listMinions = new List<GameObject>();
	private int index;

	void Start () {
		foreach (GameObject m in GameObject.FindGameObjectsWithTag ("Minion")) {
			this.listMinions.Add (m);
		}
		// At least one object tagged "Minion" must exist when the scene starts.
		this.focusedMinion = this.listMinions [0];
		this.cursorFocus = Instantiate (this.prefabCursorFocus, this.focusedMinion.transform.position, Quaternion.identity);
	}

	void Update () {
		this.MoveFocusCursor ();
	}
 
	void MoveFocusCursor() {
		if (this.listMinions.Count > 0)
			this.cursorFocus.transform.position = Vector3.Lerp (this.cursorFocus.transform.position, this.focusedMinion.transform.position, Time.deltaTime * this.cursorFocusSpeed / (Vector3.Distance(this.cursorFocus.transform.position, this.focusedMinion.transform.position) / 1));
	}

	public void FocusNextMinion () {
		if (this.listMinions.Count <= 0) {
			// With no minions left to focus, the monster is declared winner.
			GameObject.Find ("Referee").GetComponent<GameDirector> ().Winner (true);
			return;
		}
		this.index++;
		// Wraps around: with three minions, index 2 moves to 0.
		if (this.index >= this.listMinions.Count)
			this.index = 0;
		this.focusedMinion = this.listMinions [this.index];
	}

	public void FocusPrevMinion () {
		if (this.listMinions.Count <= 0)
			return;
		this.index--;
		if (this.index < 0)
			this.index = this.listMinions.Count - 1;
		this.focusedMinion = this.listMinions [this.index];
	}

	public void NewInputAction (Movements.e_movement newMovement) {
		this.focusedMinion.GetComponent<Movements> ().NewInputAction (newMovement);
	}

	public void AddNewMinion (GameObject newMinion) {
		this.listMinions.Add (newMinion);
	}

	public void RemoveMinion (GameObject theMinion) {
		foreach (GameObject m in this.listMinions) {
			if (m == theMinion) {
				// Focus moves on before the removal, so it does not stay on the minion being
				// removed.
				if (m == this.focusedMinion) {
					this.FocusNextMinion ();
				}
				this.listMinions.Remove (m);
				return;
			}
		}
	}
}
