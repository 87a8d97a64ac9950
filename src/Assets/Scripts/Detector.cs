/*
 * Each Detector is a trigger on one side of a pawn, or at its centre, and writes what it touches
 * into the pawn's shared Detectors component. The centre detector also marks the touched floor
 * slot as occupied while a minion stands on it.
 */
using UnityEngine;

public class Detector : MonoBehaviour {

	public GameObject theMinion;
	public enum e_pos { CORE, UP, DOWN, RIGHT, LEFT };
	public e_pos position;
	private Detectors detectorManager;
	private bool isMoving = false;

	void Awake () {
		this.detectorManager = theMinion.GetComponent<Detectors> ();
	}

	void OnTriggerStay (Collider other) {
		this.ColliderManager (other, true);
	}

	void OnTriggerExit(Collider other) {
		this.ColliderManager (other, false);
	}

	void ColliderManager(Collider other, bool isEnter) {
		bool validHit = false;
		if (other.tag == "Floor" || other.tag == "Checkpoint")
			validHit = true;
		// Staying on "Floor" or "Checkpoint" means walkable; leaving one means blocked, while
		// leaving any other tag flips to walkable.
		if (!isEnter)
			validHit = !validHit;
		switch (this.position) {
		case e_pos.CORE:
			this.detectorManager.currentSlot = other.tag;
			this.detectorManager.currentSlotObject = other.gameObject;
			// whoIsHere is written only for MINION pawns and becomes null when the pawn leaves.
			if (other.tag == "Floor" || other.tag == "Checkpoint") {
				if (this.theMinion.GetComponent<Movements> ().pawnType == Movements.e_pawn_type.MINION)
					other.transform.gameObject.GetComponent<FloorSlot> ().whoIsHere = isEnter ? this.theMinion : null;
			}
			break;
		case e_pos.UP:
			this.detectorManager.canWalkUp = validHit;
			this.detectorManager.slotObjectUp = other.gameObject;
			break;
		case e_pos.DOWN:
			this.detectorManager.canWalkDown = validHit;
			this.detectorManager.slotObjectDown = other.gameObject;
			break;
		case e_pos.RIGHT:
			this.detectorManager.canWalkRight = validHit;
			this.detectorManager.slotObjectRight = other.gameObject;
			break;
		case e_pos.LEFT:
			this.detectorManager.canWalkLeft = validHit;
			this.detectorManager.slotObjectLeft = other.gameObject;
			break;
		}
	}
}
