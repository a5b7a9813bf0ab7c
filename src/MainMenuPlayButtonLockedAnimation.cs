/*
 * Sets or clears ControllerMainMenu.playButtonIsDisabled without playing the locked animations.
 */
using UnityEngine;

public class MainMenuPlayButtonLockedAnimation : MonoBehaviour
{
	public ControllerMainMenu mainController;

	public void Setplaybuttondisabled()
	{
		mainController.playButtonIsDisabled = true;
	}

	public void Setplaybuttonenabled()
	{
		mainController.playButtonIsDisabled = false;
	}
}
