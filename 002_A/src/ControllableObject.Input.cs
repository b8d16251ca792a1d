using UnityEngine;

/// <summary>
/// The pad's move step, and turning input on and off under the names the callers use.
/// </summary>
public partial class ControllableObject : MonoBehaviour
{
	// Input on or off for a reason (SetInput).
	public void EnableInput(bool enable, DisableInputReason reason) { SetInput(enable, reason); }
	public void SetEnableInput(bool enable, DisableInputReason reason) { SetInput(enable, reason); }
	public void DisableInput(bool disable, DisableInputReason reason) { SetInput(!disable, reason); }

	/// <summary>
	/// The player's own character stops taking move input (it is locked).
	/// </summary>
	public static void DisableMyCharacterMove(GameObject obj)
	{
		ControllableObject controllable = obj.GetComponent<ControllableObject>();
		if (controllable != null)
		{
			controllable.SetInput(false, DisableInputReason.BY_LOCK);
		}
	}

	/// <summary>
	/// With the pad held the character walks the pad's way; the frame its finger leaves, it stops.
	/// </summary>
	private void UpdateTouchInput(int touchIndex)
	{
		if (touchIndex == NO_TOUCH)
		{
			return;
		}
		Vector3 direction;
		if (touchId != NO_TOUCH && inGameUi.GetPressDownTouchPadDirectionOnWorld(out direction))
		{
			direction.y = 0f;
			if (direction.sqrMagnitude > 0f)
			{
				acchr.GoToPoint(transform.position + direction.normalized, Vector3.up, false, false, 0f, true);
			}
		}
		else if (touchId == NO_TOUCH)
		{
			acchr.StopMoving();
		}
	}
}
