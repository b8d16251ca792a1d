/*
 * Configures an OffMeshLink and controls entry through it. Awake changes start-position handling
 * for LEVITATE links, sets the link's nav mesh layer and loads the portal cooldown. CanEnter then
 * compares a portal's elapsed time against that cooldown, measured from the last UpdateStartTimer
 * call.
 */
using UnityEngine;

public class OffLinkObject : MonoBehaviour
{
	public ActionIndex peerAnimation = (ActionIndex)A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116 (128272);
	public bool fixStartPos;
	public int cameraRotationAngle = A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116 (128276);
	public bool isPortal;
	public bool canEnter = A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116 (128280) != 0;
	/// <summary>
	/// Replaced in Awake by the value from GameDB.Formula.
	/// </summary>
	float coolDownTime = A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cee9d4844b66436dd307b6dd05eb01b82 (128284);
	float startTimer;

	void Awake ()
	{
		if (peerAnimation == ActionIndex.LEVITATE) {
			fixStartPos = A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116 (128260) != 0;
		}
		OffMeshLink link = GetComponent<OffMeshLink> ();
		// Without an OffMeshLink component the layer step is skipped, and the rest of Awake still
		// runs.
		if (link) {
			link.navMeshLayer = A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116 (128264);
		}
		coolDownTime = GameDB.Formula.GetPortalCoolDownTime ();
	}
	
	void Start ()
	{
	}

	void Update ()
	{
	}

	public void UpdateStartTimer ()
	{
		startTimer = AbstractSingleton<MainManager>.Instance.GetTime ();
	}

	public System.Boolean CanEnter ()
	{
		if (canEnter == false) {
			return false;
		}
		if (isPortal) {
			// Elapsed time since UpdateStartTimer is compared with the cooldown. With start 10,
			// now 12 and a cooldown of 5, 2 < 5, so the cooldown branch's value is returned.
			// Before any UpdateStartTimer call, startTimer is 0.
			if (AbstractSingleton<MainManager>.Instance.GetTime () - startTimer < coolDownTime) {
				return A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116 (128268) != 0;
			}
		}
		return true;
	}
}
