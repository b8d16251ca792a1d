/*
 * Builds a grid of selectable icons from a key-to-sprite map by cloning one hidden template slot,
 * and highlights one selected key. Awake must run first: it gives the template's Icon a
 * ToggleTweenAlpha and hides the template, so each clone carries that component. createUI rebuilds
 * the grid, sizes the background and selects a key through changeColor. changeColor can be called
 * again later to move the highlight, and touches are forwarded to the stored callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class SettingUILineIcon : MonoBehaviour 
{
	private const int NUMBER_ROW = 5;
	private const int NUMBER_COL = 6;
	
	private GameObject 				m_ginstance;
	private CallbackHandler			m_callbackHandler;
	
	private readonly Color WHITE 	= Color.white;
	private readonly Color GRAY 	= new Color( 112f / 255f, 112f / 255f, 112f / 255f );
	
	/// <summary>
	/// Both maps are keyed by icon key; the label map only gets entries when createUI is asked to
	/// show labels.
	/// </summary>
	private Dictionary<int,ToggleTweenAlpha>	m_ToggleTweenAlpha = new Dictionary<int,ToggleTweenAlpha>();
	private Dictionary<int,UILabel> 					m_UILabel = new Dictionary<int,UILabel>();
	
	void Awake()
	{
		m_ginstance = transform.FindChild( "Include_SelectedBG" ).gameObject;
		ToggleTweenAlpha t = m_ginstance.transform.FindChild( "Icon" ).gameObject.AddComponent<ToggleTweenAlpha>();
		t.showAlpha 		= 1f;
		t.hideAlpha 		= 0.7f;
		t.startAlpha 		= 0.7f;
		t.duration 			= 0.05f;
		m_ginstance.SetActive( false );
	}
	
	//-----------------------------------------------------------------
	public int createUI( string iconName, string text, Dictionary<int,string> icons , int selectkey, CallbackHandler callbackHandler = null, bool showButtonLabel = false)
	{
		transform.FindChild( "Icon" ).GetComponent<UISprite>().spriteName = iconName;
		transform.FindChild( "Button_text" ).GetComponent<UILabel>().text = text;
		m_callbackHandler = callbackHandler;
		
		// Removes the clones from an earlier createUI call: each stored component sits on a
		// clone's Icon child, so its parent is the clone itself.
		foreach( var item in m_ToggleTweenAlpha )
		{
			Destroy( item.Value.transform.parent.gameObject );
		}
		m_ToggleTweenAlpha.Clear();
		m_UILabel.Clear();
		
		// The first row holds six icons and each later row five, e.g. 22 icons give 5 rows.
		int NUMBER_ICON = icons.Count <= NUMBER_COL ? Mathf.CeilToInt( (float)icons.Count / NUMBER_COL ) :
			1 + Mathf.CeilToInt( (float)( icons.Count - NUMBER_COL ) / NUMBER_ROW ); // row控件
		
		float COL0_POSX 	= 0f;
		float COL_INTERVAL 	= 75f;
		float ROW0_POSY 	= 0f;
		float ROW_INTERVAL 	= -75f;
		
		int offSet = 0;
		
		// Exactly five rows give 5 * 85 = 425; any other row count gives 480, and this value is
		// also what createUI returns.
		int heightNow = NUMBER_ICON == NUMBER_ROW ? NUMBER_ICON * 85 : 480;
		
		GetComponent<UISprite>().height = heightNow;
		
		
		
		foreach( var item in icons )
		{
			// Slots 0 to 5 fill the first row with six icons. From slot 6 on, the index is shifted
			// back by one and wrapped by five, e.g. slot 11 gives rownow 0 and colnow 2, so x = 0
			// and y = -150.
			bool normalSize = offSet < NUMBER_COL;// 如果是正常尺寸
			int colnum  = normalSize ? NUMBER_COL 
				: NUMBER_COL + (NUMBER_ROW - NUMBER_COL);
			
			int rownow = normalSize ? offSet :
				( offSet + NUMBER_ROW - NUMBER_COL) % colnum;// 第几列的第几个
			
			int colnow = Mathf.FloorToInt((float)(normalSize ? offSet 
				: offSet + NUMBER_ROW - NUMBER_COL) / (float)colnum); // 第几列的第几个
			
			GameObject instance = Instantiate( m_ginstance ) as GameObject;
			instance.name = item.Key.ToString();
			instance.transform.parent = m_ginstance.transform.parent;
			instance.transform.localScale = Vector3.one;
			instance.transform.localPosition = 
				new Vector3( COL0_POSX + (COL_INTERVAL * rownow),
				            ROW0_POSY + (ROW_INTERVAL * colnow), 0f );
			instance.SetActive( true );
			
			GameObject slot = instance.transform.FindChild( "Icon" ).gameObject;
			
			m_ToggleTweenAlpha.Add( item.Key, slot.GetComponent<ToggleTweenAlpha>() );
			
			slot.GetComponent<UISprite>().spriteName = item.Value;
			if( showButtonLabel )
			{
				UILabel label = instance.transform.FindChild( "Button_text" ).GetComponent<UILabel>();
				label.text = item.Key.ToString();
				m_UILabel.Add( item.Key, label );
			}
			
			offSet ++;
		}
		
		// Passing true here makes changeColor call ChangeTo with false as its second argument.
		changeColor( selectkey ,true);
		
		return heightNow;
	}
	
	public void changeColor( int key , bool showTweenAlpha = false)
	{
		// Only the entry matching key is turned on and, if labelled, made white; all others go off
		// and gray, so a key not in the grid leaves nothing selected.
		foreach( var item in m_ToggleTweenAlpha )
		{
			if( item.Key == key )
			{
				item.Value.ChangeTo( true, !showTweenAlpha );
				if( m_UILabel.ContainsKey( item.Key ) )
				{
					m_UILabel[item.Key].color = WHITE;
				}
			}
			else
			{
				item.Value.ChangeTo( false, !showTweenAlpha );
				if( m_UILabel.ContainsKey( item.Key ) )
				{
					m_UILabel[item.Key].color = GRAY;
				}
			}
		}
	}
	
	public void TouchButton( GameObject sender )
	{
		if( m_callbackHandler != null )
			m_callbackHandler.Callback( sender );
	}
}
