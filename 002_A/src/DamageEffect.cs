/*
 * Shows one floating damage number on a UI label, with an optional percentage label, an element
 * icon and a bonus marker. Awake finds the child widgets, adds scale, position and alpha tweens,
 * and fills lookup tables of element sprite names and text colors. SetDamage fills in the texts,
 * then Play starts a timed Invoke chain: StartScalling, then StartMoving, then StartAlpha.
 * StartAlpha hands OnComplete to the alpha tween, and OnComplete either destroys the object or
 * parks it out of view for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ダメージ表示エフェクト
/// </summary>
public class DamageEffect : MonoBehaviour
{
	/// <summary>
	/// 拡大サイズ
	/// </summary>
	private const float SCALE_SIZE = 1.3f;
	/// <summary>
	/// 待機時間
	/// </summary>
	private const float WAIT_PERIOD = 0.5f;
	
	/// <summary>
	/// 透過状態
	/// </summary>
	public const float MIN_ALPHA = 0.01f;
	
	/// <summary>
	/// 移動アニメーション開始コールバック
	/// </summary>
	private const string MOVE_FINISH_CALLBACK = "StartMoving";
	
	/// <summary>
	/// 透過処理のコールバック
	/// </summary>
	private const string ALPHA_FINISH_CALLBACK = "StartAlpha";
	
	/// <summary>
	/// ダメージ
	/// </summary>
	UILabel lblDamage;
	
	/// <summary>
	/// 割合
	/// </summary>
	UILabel lblPer;
	
	/// <summary>
	/// 属性
	/// </summary>
	UISprite spriteElement;
	
	/// <summary>
	/// 色
	/// </summary>
	private Color Col;
	
	/// <summary>
	/// 時間
	/// </summary>
	public float waitTime = 1f;
	
	/// <summary>
	/// 大きさ
	/// </summary>
	float m_scale = 0.5f;
	
	/// <summary>
	/// 元画像削除有無
	/// </summary>
	public bool destroyAfterUse = false;
	
	/// <summary>
	/// 元画像
	/// </summary>
	private Transform eItem = null;
	
	/// <summary>
	/// 表示状態
	/// </summary>
	private bool _isShown = false;
	
	/// <summary>
	/// 開始位置
	/// </summary>
	Vector3 m_startPos = Vector3.zero;
	
	/// <summary>
	/// 属性の画像リスト
	/// </summary>
	private Dictionary<int, string> _ElementSprites = new Dictionary<int, string>();
	
	/// <summary>
	/// 属性文字色辞書
	/// </summary>
	private Dictionary<int, Color> _ElementColors = new Dictionary<int, Color>();
	
	/// <summary>
	/// 透過処理
	/// </summary>
	private ToggleTweenAlpha tlAlpha;
	
	/// <summary>
	/// 拡大縮小処理
	/// </summary>
	private TweenScale tScale;
	
	/// <summary>
	/// 位置移動処理
	/// </summary>
	private TweenPosition tPosition;
	
	/// <summary>
	/// ビルボード
	/// </summary>
	private BillboardEffect billboardEffect;
	
	/// <summary>
	/// スタート位置の取得
	/// </summary>
	public Vector3 GetStartPos()
	{
		return m_startPos;
	}
	
	/// <summary>
	/// スタート位置の設定
	/// </summary>
	public void SetStartPos(Vector3 p) 
	{
		// Only stored and returned here; StartMoving takes its start from transform.localPosition,
		// not from this value.
		m_startPos = p;
	}

	
	/// 初期化処理
	void Awake()
	{
		// ダメージの取得
		lblDamage = GetComponent<UILabel>();
		// ダメージの割合の取得
		Transform oTran = transform.FindChild("Percent");
		// The Percent and Element children are optional; if either is missing its field stays null
		// and SetDamage skips it.
		if(null != oTran)
		{
			lblPer = oTran.GetComponent<UILabel>();
		}
		// 属性の取得
		oTran = transform.FindChild("Element");
		if(null != oTran)
		{
			spriteElement = oTran.GetComponent<UISprite>();
		}
		
		// 拡大縮小処理の追加
		tScale = gameObject.AddComponent<TweenScale>();
		// The tweens are added here so they exist before the first SetDamage; Play and StartMoving
		// add them again only if they are null.
		tScale.enabled = true;
		
		// 位置変更処理の追加
		tPosition = gameObject.AddComponent<TweenPosition>();
		tPosition.enabled = true;
		
		// 透過処理の追加
		tlAlpha = gameObject.AddComponent<ToggleTweenAlpha>();
		tlAlpha.showAlpha = 1f;
		tlAlpha.hideAlpha = 0f;
		tlAlpha.startAlpha = 0f;
		
		// ボーナスチャンスのテキストの取得
		eItem = transform.FindChild("BonusChance");
		
		// 各属性の画像のパスを登録
		_ElementSprites.Add((int)D4CtrlInterface.ELEMENT_TYPE.NONE, GetElementSprite((int)D4CtrlInterface.ELEMENT_TYPE.NONE));
		// Dictionary.Add throws on a repeated key, so each ELEMENT_TYPE value must cast to a
		// distinct int; NONE gets the fallback sprite from GetElementSprite.
		_ElementSprites.Add((int)D4CtrlInterface.ELEMENT_TYPE.WATER, GetElementSprite((int)D4CtrlInterface.ELEMENT_TYPE.WATER));
		_ElementSprites.Add((int)D4CtrlInterface.ELEMENT_TYPE.FIRE, GetElementSprite((int)D4CtrlInterface.ELEMENT_TYPE.FIRE));
		_ElementSprites.Add((int)D4CtrlInterface.ELEMENT_TYPE.WIND, GetElementSprite((int)D4CtrlInterface.ELEMENT_TYPE.WIND));
		_ElementSprites.Add((int)D4CtrlInterface.ELEMENT_TYPE.DARK, GetElementSprite((int)D4CtrlInterface.ELEMENT_TYPE.DARK));
		_ElementSprites.Add((int)D4CtrlInterface.ELEMENT_TYPE.THUNDER, GetElementSprite((int)D4CtrlInterface.ELEMENT_TYPE.THUNDER));
		_ElementSprites.Add((int)D4CtrlInterface.ELEMENT_TYPE.LIGHT, GetElementSprite((int)D4CtrlInterface.ELEMENT_TYPE.LIGHT));
		
		// 各属性の文字色辞書
		_ElementColors.Add((int)D4CtrlInterface.ELEMENT_TYPE.NONE, Color.white);
		_ElementColors.Add((int)D4CtrlInterface.ELEMENT_TYPE.WATER, Color.white);
		_ElementColors.Add((int)D4CtrlInterface.ELEMENT_TYPE.FIRE, Color.white);
		// Each channel is divided by 256, so 128 becomes 0.5.
		_ElementColors.Add((int)D4CtrlInterface.ELEMENT_TYPE.WIND, new Color(20.0f/256.0f, 128.0f/256.0f, 230.0f/256.0f));
		_ElementColors.Add((int)D4CtrlInterface.ELEMENT_TYPE.DARK, new Color(192.0f/256.0f, 137.0f/256.0f, 252.0f/256.0f));
		_ElementColors.Add((int)D4CtrlInterface.ELEMENT_TYPE.THUNDER, new Color(255.0f/256.0f, 233.0f/256.0f, 0.0f/256.0f));
		_ElementColors.Add((int)D4CtrlInterface.ELEMENT_TYPE.LIGHT, new Color(215.0f/256.0f, 168.0f/256.0f, 32.0f/256.0f));
	}
	
	/// <summary>
	/// 属性の画像パスの取得
	/// </summary>
	public static string GetElementSprite(int element)
	{
		// Any value not matched here, NONE included, falls through to the light sprite.
		if(element == (int)D4CtrlInterface.ELEMENT_TYPE.WATER)
		{
			return "bt_element_water";
		}
		
		if(element == (int)D4CtrlInterface.ELEMENT_TYPE.FIRE)
		{
			return "bt_element_fire";
		}
		
		if(element == (int)D4CtrlInterface.ELEMENT_TYPE.WIND)
		{
			return "bt_element_wind";
		}
		
		if(element == (int)D4CtrlInterface.ELEMENT_TYPE.DARK)
		{
			return "bt_element_dark";
		}
		
		if(element == (int)D4CtrlInterface.ELEMENT_TYPE.THUNDER)
		{
			return "bt_element_thunder";
		}
		
		return "bt_element_light";
		
	}
	
	/// <summary>
	/// 使用可能化
	/// </summary>
	public void SetEnable(bool on)
	{
		if(!on)
		{
			// Parks the effect at z = -100; passing true leaves the position as it is.
			transform.localPosition = new Vector3(0, 0, -100);
		}
	}
	
	
	/// <summary>
	/// ダメージ表示を行う。
	/// </summary>
	public void SetDamage(string damage, Color c, float s = 1.0f, bool isBonus = false,int elementType = 0, string per = "")
	{
		// Texts shorter than 4 characters are padded with trailing spaces, so "12" becomes "12  ";
		// longer texts are left unchanged.
		int damagelength = damage.Length;
		
		if(damagelength < 4)
		{
			for(int i=0; i < 4-damagelength; i+=1)
			{
				damage = damage + " ";
			}
		}
		
		// ダメージの設定
		lblDamage.text = damage;
		
		// 追加ダメージ割合の設定
		if(null != lblPer)
		{
			// A null or empty percentage is shown as "+0%" rather than blank.
			if(string.IsNullOrEmpty(per))
			{
				lblPer.text = "+0%";
			}
			else
			{
				int perlength = per.Length;
				
				if(perlength < 4)
				{
					for(int i=0; i < 4-perlength; i+=1)
					{
						per = per + " ";
					}
				}
				
				lblPer.text = per;
			}
		}
		
		// 属性の設定
		if(null != spriteElement)
		{
			// The indexer throws KeyNotFoundException if elementType is not one of the seven keys
			// registered in Awake.
			spriteElement.spriteName = _ElementSprites[elementType];
		}
		
		
		// The caller's scale s is enlarged by SCALE_SIZE, so s = 1 gives 1.3.
		m_scale = s * SCALE_SIZE;

		if(!destroyAfterUse)
		{
			gameObject.SetActive(true);
			// When the object is reused, this resets its position to (0, 0, -100), and StartMoving
			// later moves it from there.
			SetEnable(false);
		}
		
		// 透過処理
		if(tlAlpha != null)
		{
			tlAlpha.ChangeTo(true, false, null, false);
		}
		
		// 位置移動処理
		if(null != tPosition)
		{
			tPosition.enabled = true;
		}
		
		// 特殊エフェクトの取得
		if (null != eItem)
		{
			Transform eTranform = eItem;
			// The bonus marker sits just below the number when isBonus is set; otherwise it is
			// moved to the shared UI hide position.
			eTranform.localPosition = isBonus ? new Vector3(0, -0.8f, -0.1f) : InGameUIControl.UI_HIDE_POS;
		}
		
		_isShown = true;
		
		Play();
		
		// The color is set after Play, but Play only schedules the steps, so the color is in place
		// before anything moves; elementType 0 keeps the caller's color c.
		lblDamage.color = elementType == 0 ? c : _ElementColors[elementType];
	}
	
	/// <summary>
	/// 処理開始
	/// </summary>
	private void Play()
	{
		// 拡大縮小処理の設定
		if(null == tScale)
		{
			tScale = gameObject.AddComponent<TweenScale>();
		}
		else
		{
			tScale.enabled = true;
		}
		
		// Sets the scale to m_scale at once and plays a 0.25 s tween whose from and to values are
		// both m_scale.
		tScale.scale = new Vector3(m_scale, m_scale, m_scale);
		tScale.from = new Vector3(m_scale, m_scale, m_scale);
		tScale.to = new Vector3(m_scale, m_scale, m_scale);
		tScale.duration = 0.25f;
		tScale.Reset();
		tScale.Play();
		
		// コールバックの設定
		waitTime = WAIT_PERIOD;
		// Cancels any pending steps from an earlier SetDamage, so only one chain runs; these names
		// must match the method names exactly.
		CancelInvoke("StartScalling");
		CancelInvoke(MOVE_FINISH_CALLBACK);
		CancelInvoke(ALPHA_FINISH_CALLBACK);
		// The timeline is: scaling at 0.5 s, moving at 0.55 s, fading at 0.56 s.
		Invoke("StartScalling", waitTime);
	}
	
	/// <summary>
	/// 拡大縮小開始
	/// </summary>
	private void StartScalling()
	{
		// Starts from whatever scale the tween currently holds.
		tScale.from = tScale.scale;
		tScale.to = new Vector3(m_scale, m_scale, m_scale);
		tScale.duration = 0.15f;
		tScale.Reset();
		tScale.Play();
		
		// コールバックの設定
		waitTime = 0.05f;
		Invoke(MOVE_FINISH_CALLBACK, waitTime);
	}
	
	/// <summary>
	/// 移動開始
	/// </summary>
	private void StartMoving()
	{		
		// 位置補正処理が行われていなければ、処理を行う
		if(null == tPosition)
		{
			tPosition = gameObject.AddComponent<TweenPosition>();
		}
		else
		{
			tPosition.enabled = true;
		}

		// From the reused position (0, 0, -100), the number rises linearly to (0, 50, -100) over
		// one second.
		tPosition.from = transform.localPosition;
		tPosition.to = new Vector3(transform.localPosition.x, transform.localPosition.y+50f, transform.localPosition.z);
		tPosition.method = UITweener.Method.Linear;
		tPosition.duration = 1f;
		tPosition.Reset();
		tPosition.Play();

		// コールバックの設定
		waitTime = 0.01f;
		Invoke(ALPHA_FINISH_CALLBACK, waitTime);       

	}
	
	/// <summary>
	/// 透過表示の開始
	/// </summary>
	private void StartAlpha()
	{
		_isShown = true;

		// 透過処理が行われていなければ、処理を行う
		if(null == tlAlpha)
		{
			tlAlpha = gameObject.AddComponent<ToggleTweenAlpha>();
		}
		
		// The handler names OnComplete on this object; this is the only way OnComplete is reached
		// in this class.
		tlAlpha.ChangeTo(true, true, new CallbackHandler(gameObject, "OnComplete", true), false);
		
	}
	
	/// <summary>
	/// 処理の終了時に使用不可にする
	/// </summary>
	private void OnComplete()
	{
		if(destroyAfterUse)
		{
			// Reusable instances are parked back at z = -100 instead of being destroyed.
			DestroyObject(gameObject);
		}
		else
		{
			SetEnable(false);
		}
	}
	
	/// <summary>
	/// 実行中か
	/// </summary>
	public bool IsShown()
	{
		// The flag is set to true by SetDamage and by StartAlpha.
		return _isShown;
	}

}
