/*
 * Main menu that, while isCheckingControllers is set, enables the play button only when Gamepad
 * reports two or more joysticks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

	public Button playButton;
	public Gamepad controllerChecker;
	public bool isCheckingControllers = true;

	void Update () {
		if (this.isCheckingControllers == true) {
			if (this.controllerChecker.hardwareRequirementsMet () == true) {
				this.playButton.interactable = true;
			} else {
				this.playButton.interactable = false;
			}
		}
	}

	public void OnClickPlay() {
		SceneManager.LoadScene ("Main");
	}

	public void OnClickQuit() {
		Application.Quit ();
	}
}
