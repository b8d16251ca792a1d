/*
 * Shows one line of dialogue at a time with a portrait, a text box and an optional
 * name/next-button frame, sliding and fading each part with 0.1-second tweens. ShowDialogue turns
 * inline name markers in the text into icon sprites, then starts the box animation, whose finish
 * message chains into the portrait and text animation and finally allows taps. Later calls on the
 * same side only swap the text. Taps from Update set the current Dialogue's finished flag once
 * canTouch is true. CloseDialogue runs the animations in reverse; the box's finish message moves
 * every part offscreen and fires the stored callback. Hidden parts are shifted by a fixed offset
 * rather than deactivated, so show and hide shifts must stay paired.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonUIIntroDialogue : MonoBehaviour {
	//人物图片Y轴偏移量
	const float CHAR_Y = 1.2f;
	const string ICON_SPACE = "            ";
	const string ICON_SPRITE_PREFIX = "dialogue_icon_";
	const int ICON_MARGIN = 7;
	public const string DEFAULT_CHAR = "gui_intro_img_jack_00";
	//是否对话中
	bool _IsShown = false;
	//人物框是否为空
	bool _IsBGShown_Char = false;
	//人物图片X轴偏移量
	int CHAR_X = 0;
	//人物图片X轴目标偏移量
	int CHAR_X_DEST = 190;
	//对话图X轴偏移量
	int DIALOGUE_X = 0;
	//含对话框X轴目标偏移量
	int DIALOGUE_BG_X_DEST = 50;
	/// <summary>
	/// Start (190) and shown (0) x offsets of the name/next-button frame; the sign is flipped for
	/// left-side dialogue, so it slides in from x 190 or -190 to 0.
	/// </summary>
	int NOBLE_FACE_X_DEST = 0;
	int NOBLE_FACE_X = 190;
	//图片Sprite对象
	UISprite _CharImage = null;
	//内容label
	UILabel _ContentLabel = null;
	//对话框底图
	UISprite _BG = null;
	//头像框
	GameObject _CharBG = null;
	//对话内容图标
	GameObject _IconPrefab = null;
	//当前含有对话内容
	Dialogue _Dialogue = null;
	/// <summary>
	/// Previous dialogue, kept only so ShowDialogue can tell whether the speaker changed sides.
	/// </summary>
	Dialogue _LastDialogue = null;
	UIAnchor _UIAnchor = null;
	/// <summary>
	/// Stored by CloseDialogue and invoked once from DialogueBGHidden after the hide animation
	/// finishes, then cleared.
	/// </summary>
	CallbackHandler _CloseCallback;
	ToggleTweenPosition _BGTP = null;
	TweenAlpha _BGTween = null;
	ToggleTweenPosition _CharTP = null;
	TweenAlpha _CharTween = null;
	ToggleTweenPosition _ContentTP = null;
	TweenAlpha _ContentTween = null;
	ToggleTweenPosition _NobleTP = null;
	/// <summary>
	/// Alpha tweens for IMG_BTN and IMG_Name, created on first use; only index 0 carries the finish
	/// message.
	/// </summary>
	TweenAlpha[] _NextButtonTween = null;
	/// <summary>
	/// Icon objects spawned for the current text; SetDialogue destroys them before building the
	/// next set.
	/// </summary>
	List<GameObject> _ItemList = new List<GameObject>();
	/// <summary>
	/// All four parts are shifted offscreen here because _IsShown starts false; ShowDialogue and
	/// SetNextButtonShown later shift the box and frame back.
	/// </summary>
	public void Awake () {
		_BG = transform.FindChild ("Root/dialogue_window").GetComponent<UISprite>();
		_ContentLabel = transform.FindChild ("Root_untouch/bg_left_top/lbl_in_news_text").GetComponent<UILabel>();
		_CharImage = transform.FindChild ("Root_untouch/Protrait").GetComponent<UISprite>();//天使头像
		_CharBG = transform.FindChild ("Root_untouch/Protrait/BG").gameObject;//天使头像框
		_CharBG.transform.FindChild ("IMG_Name").GetComponent<UILabel>().text = CommonUIMsg.DIALOGUE_NAME;
		_UIAnchor = transform.FindChild ("Root/").GetComponent<UIAnchor>();
		transformSetActive(_BG.transform,_IsShown);
		transformSetActive(_ContentLabel.transform,_IsShown);
		transformSetActive(_CharImage.transform,_IsShown);
		transformSetActive(_CharBG.transform,_IsShown);
	}
	void initDialogueIcon () {
		if (_IconPrefab == null) {
			_IconPrefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_DIALOGUE_ICON, typeof(GameObject)) as GameObject;
		}
	}
	/// <summary>
	/// 开启GUI的collider
	/// </summary>
	public void SetTouchable () {
		AbstractSingleton<MainManager>.Instance.SetTouchableButton(_BG.gameObject, true);
	}
	/// <summary>
	/// 显示对话
	/// </summary>
	/// <param name="dialogue"></param>
	public void ShowDialogue(Dialogue dialogue) {
		_LastDialogue = _Dialogue;
		_Dialogue = dialogue;
		// A non-empty image is first sized to its native pixels, then cut to 60% and floored, e.g.
		// 301x400 becomes 180x240.
		_CharImage.spriteName = dialogue.charImage;
		if (!string.IsNullOrEmpty(dialogue.charImage)) {
			_CharImage.MakePixelPerfect();
			_CharImage.width = Mathf.FloorToInt((_CharImage.width * 0.6f));
			_CharImage.height = Mathf.FloorToInt((_CharImage.height * 0.6f));
		}
		SetDialogue(dialogue.content, dialogue.isRight);
		if (_Dialogue != null) {
			if (!_IsShown) {
				transformSetActive(_BG.transform,true);
				// The background tween's finish message "DialogueBGShown" chains the portrait and text
				// animation. ContentLabelShown then sets canTouch, so taps are ignored until the
				// text has arrived.
				SetDialogueBGShown(true);
			} else if (_LastDialogue == null || (_LastDialogue != null && !_LastDialogue.isRight.Equals(_Dialogue.isRight))){
				// Box already visible but the side changed or there was no previous line: replay
				// only the portrait/text slide so it comes from the new side.
				DialogueBGShown();
			} else {
				// Same side as before: the text is already swapped in place, so taps are allowed
				// at once without waiting for an animation.
				_Dialogue.canTouch = true;
			}
			_IsShown = true;
		}
	}
	void OnEnable () {

	}
	/// <summary>
	/// 设置对话内容
	/// </summary>
	/// <param name="content"></param>
	/// <param name="isRight"></param>
	private void SetDialogue(string content,bool isRight) {
		// Icons belong to the previous text and would sit at stale positions, so they are removed
		// first.
		foreach (GameObject item in _ItemList) {
			Destroy(item);
		}
		_ItemList.Clear();
		Dictionary<string, List<Vector2>> npcList = new Dictionary<string, List<Vector2>>();
		bool isFinished = false;
		// Each pass replaces the first marker with CONSTANTS.SIGN and records where it was, until
		// no opening or closing delimiter is left.
		while (!isFinished) {
			Vector2 pos;
			string filteredContent;
			string npc;
			if (CheckNPC(content, out filteredContent, out pos, out npc)) {
				List<Vector2> arr;
				if (!npcList.TryGetValue(npc, out arr)) {
					arr = new List<Vector2>();
					npcList.Add(npc, arr);
				}
				arr.Add(pos);
				content = filteredContent;
			} else {
				isFinished = true;
			}
		}
		
		// Must come after the loop, because CheckNPC overwrites the label text with the prefix it
		// measures.
		_ContentLabel.text = content;
		initDialogueIcon ();
		foreach (KeyValuePair<string, List<Vector2>> npc in npcList) {
			foreach (Vector2 pos in npc.Value) {
				GameObject itemObj = Instantiate(_IconPrefab) as GameObject;
				itemObj.transform.parent = this._ContentLabel.transform;
				itemObj.transform.localScale = Vector3.one;
				// The y offset is negated and raised by 21, and z -0.1 draws the icon in front of
				// the label.
				Vector3 localPos =  new Vector3(pos.x, -pos.y + 21, -0.1f);
				itemObj.transform.localPosition = localPos ;
				itemObj.GetComponent<UISprite>().spriteName = "dialogue_icon_" + npc.Key;
				_ItemList.Add(itemObj);
			}
		}
		//偏移y
		_ContentLabel.transform.localPosition = new Vector3(_ContentLabel.transform.localPosition.x, getContentY(), _ContentLabel.transform.localPosition.z);
		
	}
	public float getContentY () {
		// Centers the label vertically from its printed height, e.g. printedSize.y 60 and spacing
		// 4 give (60 + 4) / 2 - 22 - 4 = 6.
		float _contentY = (_ContentLabel.printedSize.y + _ContentLabel.font.verticalSpacing) / 2 - 22 - _ContentLabel.font.verticalSpacing;
		return _contentY;
	}
	
	/// <summary>
	/// Finds the first opening and first closing delimiter, e.g. at indexes 4 and 8: sn takes the 5
	/// characters between them inclusive and npcName the 3 inside. The text before the marker is
	/// put into the label so CalcText can measure where the icon goes, and the marker is replaced
	/// by CONSTANTS.SIGN. Returns false, leaving the text unchanged, when either delimiter is
	/// missing.
	/// </summary>
	private bool CheckNPC(string content, out string filteredContent, out Vector2 pos, out string npcName) {
		filteredContent = string.Empty;
		pos = Vector2.zero;
		npcName = string.Empty;
		int iStart = content.IndexOf(CONSTANTS.WORDLIST_DELIMITER[0]);
		int iEnd = content.IndexOf(CONSTANTS.WORDLIST_DELIMITER[1]);
		if (iStart < 0 || iEnd < 0) return false;
		string sn = content.Substring(iStart, iEnd - iStart + 1);
		npcName = sn.Substring(1, sn.Length - 2);
		string content_c = content;
		content = string.Empty;
		string content_v = string.Empty;
		content_v = content_c.Substring(0, iStart);
		_ContentLabel.text = content_v;
		pos = _ContentLabel.CalcText();
		content += content_v + CONSTANTS.SIGN;
		content += content_c.Substring(iEnd + 1, content_c.Length - iEnd - 1);
		filteredContent = content;
		return true;
	}
	/// <summary>
	/// 点击触发事件
	/// </summary>
	public void TouchNext(GameObject sender) {
		// While a common popup is open, the tap only closes it and does not advance the dialogue.
		if (AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().IsAnyGUIShown()) {
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ClosePopupShown();
			return;
		}
		// canTouch stays false until the text animation ends, so early taps are ignored.
		if (null != _Dialogue && _Dialogue.canTouch) {
			_Dialogue.finished = true;
		}
	}
	/// <summary>
	/// Finish target of the box show tween, also called directly by ShowDialogue on a side change.
	/// </summary>
	public void DialogueBGShown() {
		SetCharBGShown(true);
		SetContentLabelShown(true);
		if (_Dialogue.showNext) {
			SetNextButtonShown(true);
		}
	}
	/// <summary>
	/// Finish target of the box hide tween: shifts all four parts offscreen, forgets both dialogues
	/// and then fires the close callback.
	/// </summary>
	public void DialogueBGHidden () {
			transformSetActive(_BG.transform,false);
			transformSetActive(_CharImage.transform,false);
			transformSetActive(_ContentLabel.transform,false);
			transformSetActive(_CharBG.transform,false);

		_LastDialogue = null;
		_Dialogue = null;
		if (null != _CloseCallback) _CloseCallback.Callback(true);
		_CloseCallback = null;
	}
	//对话框底图动画
	public void SetDialogueBGShown(bool show) {
		_IsBGShown_Char = false;
		if (null == _BGTP) {
			_BGTP = _BG.gameObject.AddComponent<ToggleTweenPosition>();
		}
		_BGTP.startPos = new Vector3(0, 35, 0);
		_BGTP.hidePos = new Vector3(0, -35, 0);
		_BGTP.showPos = Vector3.zero;
		_BGTP.duration = 0.1f;
		// On hide, the finish message "DialogueBGHidden" parks the window and calls the close
		// callback.
		_BGTP.ChangeTo(show, base.gameObject, show ? "DialogueBGShown" : "DialogueBGHidden");
		if (null == _BGTween) {
			_BGTween = _BG.gameObject.AddComponent<TweenAlpha>();
		}
		_BGTween.from = show ? 0f : _BGTween.alpha;
		_BGTween.to = show ? 1f : 0f;
		_BGTween.alpha = show ? 0f : _BGTween.alpha;
		_BGTween.duration = 0.1f;
		_BGTween.Reset();
		_BGTween.Play();
	}
	//天使头像动画
	public void SetCharBGShown(bool show) {
		if (null == _CharTP) {
			_CharTP = _CharImage.gameObject.AddComponent<ToggleTweenPosition>();
		}
		if (_CharTP != null) {
			// Right-side dialogue uses positive x and left-side mirrors it, so the portrait slides
			// from x 190 or -190 to 0 (CHAR_X).
			_CharTP.startPos = new Vector3(_Dialogue.isRight ? CHAR_X_DEST : -CHAR_X_DEST, CHAR_Y, -0.1f);
			_CharTP.hidePos = new Vector3(_Dialogue.isRight ? CHAR_X_DEST : -CHAR_X_DEST, CHAR_Y, -0.1f);
			_CharTP.showPos = new Vector3(_Dialogue.isRight ? CHAR_X : -CHAR_X, CHAR_Y, -0.1f);
			_CharTP.duration = 0.1f;
			_CharTP.ChangeTo(show, null, string.Empty);
		} else {
			AbstractSingleton<Logger>.Instance.DE_LOG(@"??? show: " + show);
		}
		if (null == _CharTween) {
			_CharTween = _CharImage.gameObject.AddComponent<TweenAlpha>();
		}
		if (_CharTween != null) {
			_CharTween.from = show ? 0f : _CharTween.alpha;
			_CharTween.to = show ? 1f : 0f;
			_CharTween.alpha = show ? 0f : _CharTween.alpha;
			_CharTween.duration = 0.1f;
			_CharTween.Reset();
			_CharTween.Play();	
		}
	}
	//对话动画
	public void SetContentLabelShown(bool show) {
		if (null == _ContentTP) {
			_ContentTP = _ContentLabel.gameObject.AddComponent<ToggleTweenPosition>();
		}
		// Uses the same y as SetDialogue so the slide keeps the vertical centering.
		float contentY = getContentY();
		_ContentTP.startPos = new Vector3(_Dialogue.isRight ? DIALOGUE_X : -DIALOGUE_X, contentY, -0.1f);
		_ContentTP.hidePos = new Vector3(_Dialogue.isRight ? DIALOGUE_X : -DIALOGUE_X, contentY, -0.1f);
		// Resting x is -60 for right-side dialogue and -50 for left-side.
		_ContentTP.showPos = new Vector3((_Dialogue.isRight ? -DIALOGUE_BG_X_DEST - 10 : -DIALOGUE_BG_X_DEST), contentY, -0.1f);
		_ContentTP.duration = 0.1f;
		// Only the show tween reports back, to ContentLabelShown; the hide tween needs no
		// follow-up.
		_ContentTP.ChangeTo(show, base.gameObject, show ? "ContentLabelShown" : string.Empty);
		if (null == _ContentTween) {
			_ContentTween = _ContentLabel.gameObject.AddComponent<TweenAlpha>();
		}
		_ContentTween.from = show ? 0f : _ContentTween.alpha;
		_ContentTween.to = show ? 1f : 0f;
		_ContentTween.alpha = show ? 0f : _ContentTween.alpha;
		_ContentTween.duration = 0.1f;
		_ContentTween.Reset();
		_ContentTween.Play();
	}
	public void ContentLabelShown() {
		_Dialogue.canTouch = true;
	}
	public void SetNextButtonShown(bool show) {
		if (show) {
			// On show the frame is shifted back onscreen; hiding leaves the shift to
			// DialogueBGHidden.
			transformSetActive(_CharBG.transform,true);
		}
		if (null == _NobleTP) {
			_NobleTP = _CharBG.gameObject.AddComponent<ToggleTweenPosition>();
		}
		_NobleTP.startPos = new Vector3(_Dialogue.isRight ? NOBLE_FACE_X : -NOBLE_FACE_X, 0f, -0.1f);
		_NobleTP.hidePos = new Vector3(_Dialogue.isRight ? NOBLE_FACE_X : -NOBLE_FACE_X, 0f, -0.1f);
		_NobleTP.showPos = new Vector3(_Dialogue.isRight ? NOBLE_FACE_X_DEST : -NOBLE_FACE_X_DEST, 0f, -0.1f);
		_NobleTP.duration = 0.1f;
		_NobleTP.ChangeTo(show, null, string.Empty);
		if (null == _NextButtonTween) {
			_NextButtonTween = new TweenAlpha[2];
			_NextButtonTween[0] = _CharBG.transform.FindChild ("IMG_BTN").gameObject.AddComponent<TweenAlpha>();
			_NextButtonTween[1] = _CharBG.transform.FindChild ("IMG_Name").gameObject.AddComponent<TweenAlpha>();
		}
		foreach(TweenAlpha t in _NextButtonTween) {
			t.from = show ? 0f : t.alpha;
			t.to = show ? 1f : 0f;
			t.alpha = show ? 0f : t.alpha;
			t.duration = 0.1f;
			t.eventReceiver = base.gameObject;
			// Reset to Once here because NextButtonShown switches the same tweens to Loop.
			t.style = UITweener.Style.Once;
			t.Reset();
			t.Play();
		}
		// Set on one tween only, so NextButtonShown runs once rather than once per tween.
		_NextButtonTween[0].callWhenFinished = show ? "NextButtonShown" : string.Empty;
	}
	/// <summary>
	/// After the fade-in, both images keep looping with a 1-second duration until
	/// SetNextButtonShown reconfigures them.
	/// </summary>
	public void NextButtonShown() {
		if (_NextButtonTween != null) {
			foreach(TweenAlpha t in _NextButtonTween) {
				t.style = UITweener.Style.Loop;
				t.from = 255;
				t.to = 0;
				t.duration = 1f;
				t.Reset();
				t.Play();
			}
		}
	}
	/// <summary>
	/// Does nothing when no dialogue is shown, and then the handler is never called. _IsShown is
	/// cleared at once, so a second call during the hide animation is ignored and keeps the first
	/// handler.
	/// </summary>
	public void CloseDialogue(CallbackHandler handler)  {
		if (_IsShown) {
			_CloseCallback = handler;
			SetCharBGShown(false);
			SetContentLabelShown(false);
			if(_Dialogue.showNext){
				SetNextButtonShown(false);
			}
			// Started last; its finish message DialogueBGHidden fires the callback.
			SetDialogueBGShown(false);
			_IsShown = false;
		}
	}
	/// <summary>
	/// 是否正在运行
	/// </summary>
	/// <returns></returns>
	public bool IsShown() {
		return _IsShown;
	}
	/// <summary>
	/// 根据状态设置UI组件位置
	/// </summary>
	/// <param name="active"></param>
	/// <param name="trans"></param>
	public void transformSetActive (UnityEngine.Transform trans, bool active){
		if (active) {
			trans.localPosition = trans.localPosition - InGameUIControl.UI_HIDE_POS;
		} else {
			trans.localPosition = trans.localPosition + InGameUIControl.UI_HIDE_POS;
		}
	}
	/// <summary>
	/// 根据状态设置UIAncher位置
	/// </summary>
	/// <param name="active"></param>
	/// <param name="uia"></param>
	public void AnchorSetActive (UIAnchor uia, bool active){
		// Enabling also sets the position to UI_HIDE_POS; disabling runs the anchor's Update once
		// by hand so it places itself before staying disabled.
		uia.enabled = active;
		if (active) {
			uia.transform.localPosition = InGameUIControl.UI_HIDE_POS;
		} else {
			uia.Update();
		}
		
	}
	void Update() {
		if (IsShown()) {
			// Every press while shown goes to TouchNext with a null sender; the sender is never
			// read.
			if (InGameUIControl._IsInputPressed()) {
				TouchNext(null);
			} 
		}
	}
	/// <summary>
	/// Holds one line of dialogue and its progress flags: canTouch is set by ShowDialogue or
	/// ContentLabelShown, and finished is set by TouchNext. By default it has no image, is on the
	/// right side and shows no next button.
	/// </summary>
	public class Dialogue {
		public string content;
		public string charImage;
		public bool finished;
		public bool isRight;
		public bool showNext;
		public bool canTouch;
		
		public Dialogue (string content="", string charImage=null, bool isRight=true, bool showNext=false) {
			this.content = content;
			this.charImage = charImage;
			this.isRight = isRight;
			this.showNext = showNext;
			this.finished = false;
			this.canTouch = false;
		}
	}
}
