using UnityEngine;

/// <summary>
/// One row of the achievement list: title, description, progress and the button that claims the reward.
/// </summary>
public class AchievementUIScrollSlot : MonoBehaviour
{
	private UILabel titleLabel;
	private UILabel descLabel;
	private UILabel progressLabel;
	private GameObject getButton;
	private GameDB.Achievement data;
	private AchievementUIScrollManager manager;

	void Awake()
	{
		titleLabel = transform.FindChild("Title").GetComponent<UILabel>();
		descLabel = transform.FindChild("Desc").GetComponent<UILabel>();
		progressLabel = transform.FindChild("Progress").GetComponent<UILabel>();
		getButton = transform.FindChild("GetButton").gameObject;
	}

	public void SetData(GameDB.Achievement data, AchievementUIScrollManager manager)
	{
		this.data = data;
		this.manager = manager;
		titleLabel.text = GameDB.Instance.GetText(data.Object_TitleID);
		descLabel.text = GameDB.Instance.GetText(data.Object_DescID);
		progressLabel.text = data.value + "/" + data.Object_Value;
		// The reward can be claimed once the achievement is cleared.
		getButton.SetActive(data.status == (int)GameDefine.ACHIEVEMENT_STATUS.CLEARED);
	}

	public void TouchGetButton(GameObject sender)
	{
		manager.TouchGetButton(data);
	}
}
