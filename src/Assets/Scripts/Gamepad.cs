/*
 * Reads one joystick per role and turns it into moves. The MONSTER pad drives a Movements
 * component directly, and the MINION pad drives MinionManager, which forwards input to the focused
 * minion. MainMenu uses hardwareRequirementsMet to check that enough pads are plugged in.
 */
using UnityEngine;

public class Gamepad : MonoBehaviour {
	public enum e_controller_type { MINION, MONSTER, MENU };

	[SerializeField]
	public MinionManager minionsManager;

	[SerializeField]
	public Movements monsterMovements;

	public e_controller_type controllerType;

	private float NegDeadZone;
	private int JoyCount = -1;
	private float DeadZone = 0.35f;

	void Start () {
		// Mirror of DeadZone, used as the lower bound on both axes.
		this.NegDeadZone = this.DeadZone * -1;
		this.JoyCount = Input.GetJoystickNames().Length;
	}

	void Update () {
		float XAxis, YAxis;


		if (this.controllerType == e_controller_type.MONSTER) {
			XAxis = Input.GetAxis ("Joy0X");
			YAxis = Input.GetAxis ("Joy0Y");
			this.doAnlgLeft (XAxis, YAxis);
			if (Input.GetButtonDown ("A-J1")) {
				this.monsterMovements.Action ();
			}
		} else if (this.controllerType == e_controller_type.MINION) {
			if (Input.GetButtonDown ("J2-RB")) {
				this.minionsManager.FocusNextMinion ();
			}
			if (Input.GetButtonDown ("J2-LB")) {
				this.minionsManager.FocusPrevMinion ();
			}
			XAxis = Input.GetAxis ("Joy1X");
			YAxis = Input.GetAxis ("Joy1Y");
			this.doAnlgLeft (XAxis, YAxis);
		}
	}

	public bool hardwareRequirementsMet () {
		this.JoyCount = Input.GetJoystickNames().Length;
		// Two joysticks are required, one for each player.
		if (this.JoyCount >= 2) {
			return true;
		}
		return false;
	}

	void doAnlgLeft(float XAxis, float YAxis) {
		// A direction fires only when one axis passes the 0.35 dead zone and the other stays
		// inside it: X 0.8 with Y 0.1 gives RIGHT, X 0.8 with Y 0.5 gives nothing. Positive Y
		// means UP.
		if (XAxis > this.DeadZone && YAxis < this.DeadZone && YAxis > this.NegDeadZone) {
			if (this.controllerType == e_controller_type.MONSTER)
				this.monsterMovements.NewInputAction (Movements.e_movement.RIGHT);
			else
				this.minionsManager.NewInputAction (Movements.e_movement.RIGHT);
		} else if (XAxis <= this.DeadZone && XAxis >= this.NegDeadZone && YAxis > this.DeadZone) {
			if (this.controllerType == e_controller_type.MONSTER)
				this.monsterMovements.NewInputAction (Movements.e_movement.UP);
			else
				this.minionsManager.NewInputAction (Movements.e_movement.UP);
		} else if (XAxis <= this.NegDeadZone && YAxis >= this.NegDeadZone && YAxis < this.DeadZone) {
			if (this.controllerType == e_controller_type.MONSTER)
				this.monsterMovements.NewInputAction (Movements.e_movement.LEFT);
			else 
				this.minionsManager.NewInputAction (Movements.e_movement.LEFT);
		} else if (XAxis >= this.NegDeadZone && XAxis <= this.DeadZone && YAxis < this.NegDeadZone) {
			if (this.controllerType == e_controller_type.MONSTER)
				this.monsterMovements.NewInputAction (Movements.e_movement.DOWN);
			else
				this.minionsManager.NewInputAction (Movements.e_movement.DOWN);
		}
	}
}
