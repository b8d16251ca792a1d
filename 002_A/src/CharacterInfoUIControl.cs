/*
 * Builds and drives a character info panel. Awake clones a template status cell into twelve stat
 * rows, captions each row from GameDB text, and caches each row's value label and background by
 * stat. SetInfo fills the name, class, icon and stat values from a Player and the Parameter on a
 * given object, then sizes each background to its text. Touching the background flips an open flag
 * and tweens the panel between two positions, and when the tween ends the background is tilted to
 * match that flag. Awake must run before SetInfo, because SetInfo reads the dictionaries that
 * Awake fills.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterInfoUIControl : MonoBehaviour
{
	/// <summary>
	/// Each value is cast to int and passed to GameDB.GetText to get the row caption.
	/// </summary>
	private enum Content
	{
		HP = 55,
		CRITICAL = 56,
		ANTI_CRITICAL = 57,
		HIT = 58,
		ATTACK = 60,
		DEFENCE = 61,
		RESIST_F = 493,
		RESIST_E = 494,
		RESIST_I = 495,
		RESIST_P = 496,
		RESIST_R = 497,
		RESIST_D = 498
	}

	public Camera viewPortCamera;

	private Transform rootObjTransform;

	private bool isCharInfoOpen;

	/// <summary>
	/// Array order sets the row order from top to bottom. Row i sits at y = -55 * i, so RESIST_F at
	/// index 6 is placed at -330.
	/// </summary>
	private Content[] contents = new Content[12]
	{
		Content.HP,
		Content.ATTACK,
		Content.CRITICAL,
		Content.HIT,
		Content.ANTI_CRITICAL,
		Content.DEFENCE,
		Content.RESIST_F,
		Content.RESIST_E,
		Content.RESIST_I,
		Content.RESIST_P,
		Content.RESIST_R,
		Content.RESIST_D
	};

	/// <summary>
	/// The angles are applied only in EndMovingRootUI, after the tween ends, not while it runs.
	/// </summary>
	private static Vector3 OPEN_ANGLE = new Vector3(-20f, 0f, 0f);

	private static Vector3 CLOSE_ANGLE = Vector3.zero;

	private static Vector3 OPEN_POS = new Vector3(378f, -109f, 0f);

	private static Vector3 CLOSE_POS = new Vector3(0f, -109f, 0f);

	private Dictionary<Content, UILabel> contentLabels = new Dictionary<Content, UILabel>();

	private Dictionary<Content, UISprite> contentBG = new Dictionary<Content, UISprite>();

	private GameObject newSkillObj;

	private UILabel classLabel;

	private UILabel nickLabel;

	private UISprite iconSprite;

	private void Awake()
	{
		Transform parent = base.transform.FindChild("CharInfoStatus");
		float num = 55f;
		GameObject baseCell = parent.FindChild("Status_Cell").gameObject;
		// The template cell becomes the HP row and keeps its own position.
		Content index = contents[0];
		baseCell.transform.FindChild("Content_Label").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText((int)index);
		contentLabels.Add(index, baseCell.transform.FindChild("Cell_Value_Label").GetComponent<UILabel>());
		contentBG.Add(index, baseCell.transform.FindChild("Value_Bg").GetComponent<UISprite>());
		for (int i = 1; i < 12; i++)
		{
			// Each clone copies the template as it is now, so its caption is overwritten below.
			GameObject cell = Object.Instantiate(baseCell) as GameObject;
			cell.transform.parent = parent;
			cell.transform.localScale = Vector3.one;
			cell.transform.localPosition = new Vector3(0f, -num * (float)i, 0f);
			index = contents[i];
			cell.transform.FindChild("Content_Label").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText((int)index);
			// Within 1..11 this is true only for i = 6, the RESIST_F row that starts the second
			// group of six.
			if (i % 6 == 0)
			{
				cell.transform.FindChild("Base_Lay_Mark").localPosition = InGameUIControl.UI_HIDE_POS;
			}
			contentLabels.Add(index, cell.transform.FindChild("Cell_Value_Label").GetComponent<UILabel>());
			contentBG.Add(index, cell.transform.FindChild("Value_Bg").GetComponent<UISprite>());
		}
		// The template's mark is hidden only after the loop, so the clones copied a visible mark.
		// Moving this line before the loop would hide the mark on every row.
		baseCell.transform.FindChild("Base_Lay_Mark").localPosition = InGameUIControl.UI_HIDE_POS;
		rootObjTransform = base.transform.FindChild("CharInfoBG");
		newSkillObj = base.transform.FindChild("New_Skill_Obj").gameObject;
		classLabel = base.transform.FindChild("Class_Label").GetComponent<UILabel>();
		nickLabel = base.transform.FindChild("Nick_Label").GetComponent<UILabel>();
		iconSprite = base.transform.FindChild("Class_Icon_Sprite").GetComponent<UISprite>();
	}

	public void TouchCharInfoBG(GameObject sender)
	{
		// The flag is flipped before the tween starts because EndMovingRootUI reads it to pick the
		// angle.
		isCharInfoOpen = !isCharInfoOpen;
		MovingRootUI(isCharInfoOpen);
	}

	public void MovingRootUI(bool open)
	{
		// The same component is reused on every toggle. Setting from to the current position and
		// calling Reset lets a toggle during a running tween start from wherever the panel is.
		TweenPosition tweenPosition = base.gameObject.GetComponent<TweenPosition>();
		if (null == tweenPosition)
		{
			tweenPosition = base.gameObject.AddComponent<TweenPosition>();
		}
		tweenPosition.position = base.transform.localPosition;
		tweenPosition.from = base.transform.localPosition;
		tweenPosition.to = ((!open) ? CLOSE_POS : OPEN_POS);
		tweenPosition.duration = 0.8f;
		tweenPosition.eventReceiver = base.gameObject;
		// This is looked up by name, so renaming EndMovingRootUI would stop the tilt from being
		// applied.
		tweenPosition.callWhenFinished = "EndMovingRootUI";
		tweenPosition.Reset();
		tweenPosition.Play();
	}

	public void EndMovingRootUI()
	{
		rootObjTransform.localEulerAngles = ((!isCharInfoOpen) ? CLOSE_ANGLE : OPEN_ANGLE);
	}

	public void SetInfo(Player player, GameObject vpcObj)
	{
		bool createCharacter = false;
		GameDB.PC_Status status;
		AbstractSingleton<GameDB>.Instance.GetData(player.byClass, out status, createCharacter);
		string text = player.playername;
		// If the player has no name, the class's default name from GameDB is used.
		if (string.IsNullOrEmpty(text))
		{
			text = AbstractSingleton<GameDB>.Instance.GetText(status.NameID);
		}
		string className = AbstractSingleton<GameDB>.Instance.GetText(status.ClassNameID);
		classLabel.text = className;
		nickLabel.text = text;
		// For a class other than 0, 1 or 2, the icon keeps its previous sprite.
		if (status.Class == 0)
		{
			iconSprite.spriteName = "Icon_PetFighter_M";
		}
		else if (status.Class == 1)
		{
			iconSprite.spriteName = "Icon_Sorcerer_W";
		}
		else if (status.Class == 2)
		{
			iconSprite.spriteName = "Icon_ShadowPerson_M";
		}
		// Most percent stats are rounded to int before formatting. Critical is passed as returned.
		string formatPercent = InGameUIControl.FORMAT_PERCENT;
		Parameter component = vpcObj.GetComponent<Parameter>();
		contentLabels[Content.HP].text = component.GetMaxHP().ToString();
		contentLabels[Content.CRITICAL].text = string.Format(formatPercent, component.GetCritical());
		contentLabels[Content.ANTI_CRITICAL].text = string.Format(formatPercent, Mathf.RoundToInt(component.ANTI_CRT));
		contentLabels[Content.HIT].text = component.GetHit().ToString();
		contentLabels[Content.ATTACK].text = component.GetCurrentCP(byRightHand: true).ToString();
		contentLabels[Content.DEFENCE].text = component.DEF.ToString();
		contentLabels[Content.RESIST_F].text = string.Format(formatPercent, Mathf.RoundToInt(component.GetResistFire()));
		contentLabels[Content.RESIST_E].text = string.Format(formatPercent, Mathf.RoundToInt(component.GetResistEarth()));
		contentLabels[Content.RESIST_I].text = string.Format(formatPercent, Mathf.RoundToInt(component.GetResistIce()));
		contentLabels[Content.RESIST_P].text = string.Format(formatPercent, Mathf.RoundToInt(component.GetResistPoison()));
		contentLabels[Content.RESIST_R].text = string.Format(formatPercent, Mathf.RoundToInt(component.GetResistRay()));
		contentLabels[Content.RESIST_D].text = string.Format(formatPercent, Mathf.RoundToInt(component.GetResistDark()));
		// Each width is the label's printed width plus 55 padding, rounded up. For example, a
		// printed width of 42.3 gives 98. This must come after the texts are set, because
		// printedSize depends on the text.
		contentBG[Content.HP].width = Mathf.CeilToInt(contentLabels[Content.HP].printedSize.x + 55f);
		contentBG[Content.ATTACK].width = Mathf.CeilToInt(contentLabels[Content.ATTACK].printedSize.x + 55f);
		contentBG[Content.CRITICAL].width = Mathf.CeilToInt(contentLabels[Content.CRITICAL].printedSize.x + 55f);
		contentBG[Content.HIT].width = Mathf.CeilToInt(contentLabels[Content.HIT].printedSize.x + 55f);
		contentBG[Content.ANTI_CRITICAL].width = Mathf.CeilToInt(contentLabels[Content.ANTI_CRITICAL].printedSize.x + 55f);
		contentBG[Content.DEFENCE].width = Mathf.CeilToInt(contentLabels[Content.DEFENCE].printedSize.x + 55f);
		contentBG[Content.RESIST_F].width = Mathf.CeilToInt(contentLabels[Content.RESIST_F].printedSize.x + 55f);
		contentBG[Content.RESIST_E].width = Mathf.CeilToInt(contentLabels[Content.RESIST_E].printedSize.x + 55f);
		contentBG[Content.RESIST_I].width = Mathf.CeilToInt(contentLabels[Content.RESIST_I].printedSize.x + 55f);
		contentBG[Content.RESIST_P].width = Mathf.CeilToInt(contentLabels[Content.RESIST_P].printedSize.x + 55f);
		contentBG[Content.RESIST_R].width = Mathf.CeilToInt(contentLabels[Content.RESIST_R].printedSize.x + 55f);
		contentBG[Content.RESIST_D].width = Mathf.CeilToInt(contentLabels[Content.RESIST_D].printedSize.x + 55f);
		// The new-skill marker is shown at the origin if any skill is unlearned or newly learned;
		// otherwise it is moved to the hide position.
		bool flag = player.CheckNotLearnSkill() || player.CheckNewLearnSkill();
		newSkillObj.transform.localPosition = ((!flag) ? InGameUIControl.UI_HIDE_POS : Vector3.zero);
	}

	public void EventEnableCamera(bool enable)
	{
		// The camera is only written when it exists and its state actually differs.
		if (null != viewPortCamera && viewPortCamera.enabled != enable)
		{
			viewPortCamera.enabled = enable;
		}
	}
}
