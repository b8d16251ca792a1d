/*
 * Runs the character-creation screen. Awake finds the NGUI widgets, hides the create button and
 * loads gender names plus per-gender lists of face and hair item ids from GameDB. SetAccountInfo
 * must come after Awake: it spawns a preview model and calls MakeFace, which picks the lists for
 * the current gender index, applies the class default picks and refreshes the labels and the
 * model. The prev/next buttons cycle the indices with wrap-around. isCreateCharacter blocks repeat
 * sends until a failed network result clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateCharUIControl : AbstractTweenGUI<CreateCharUIControl>
{
	private int mFaceBtnIdx;
	private int mFaceIndex;
	private int mHairIndex;
	private string[] mGenderName;
	private string[] mFaceImageName;
	private UILabel mGenderTxt;
	private UISprite mFaceSprite;
	private UILabel mFaceTxt;
	private UILabel mHairTxt;
	private Player mAccountInfo;
	private GameObject mTeaGardenObject;
	private GameObject mPlayerModel;
	private UILabel mNickNameLabel;
	private GameObject mCreateBtnObject;
	private bool isCreateCharacter;
	private List<int[]> mFaceLists = new List<int[]>();
	private List<int[]> mHairLists = new List<int[]>();
	private int[] mFaceList = new int[0];
	private int[] mHairList = new int[0];

    public void SetAccountInfo(Player checkData)
    {
        mAccountInfo = checkData;
        // The preview model is parented under TeaGarden at its local origin, so that object must
        // exist when this runs.
        mTeaGardenObject = GameObject.Find("TeaGarden");

        // Destroying the old model first means repeated calls leave only one preview in the scene.
        if (mPlayerModel != null)
        {
            GameObject.Destroy(mPlayerModel);
        }
        mPlayerModel = MainManager.CreateOtherPlayer(checkData, checkData.byGender != 0, false, false, false);
        mPlayerModel.transform.parent = mTeaGardenObject.transform;
        mPlayerModel.transform.localPosition = Vector3.zero;
        mPlayerModel.transform.localRotation = Quaternion.identity;

        // Every new account starts on gender index 0, and MakeFace then loads that index's lists.
        mFaceBtnIdx = 0;
        MakeFace();
        this.RestartTweenEffect();

        AbstractSingleton<Logger>.Instance.DE_LOG("Activate Create Character scene.");
    }
	protected override void Awake()
	{
		base.Awake();
		mNickNameLabel = NGUITools.FindInParents<UILabel>(GameObject.Find("ui_Input_nickname_label"));
		mCreateBtnObject = GameObject.Find("create_btn");
		mCreateBtnObject.SetActive(false);
		
		// 이미지 데이터 인스턴싱. //
		mGenderName = new string[] {AbstractSingleton<GameDB>.Instance.GetText( 70047), AbstractSingleton<GameDB>.Instance.GetText( 70055)};

        // The entries of mGenderName, mFaceImageName, mFaceLists and mHairLists line up by
        // mFaceBtnIdx, so each must hold two entries.
        mFaceImageName = new string[] { 
            "59/ui_face_creation_panda_01", // 0.
            "59/ui_face_creation_panda_02"}; // 1.

        // Index 0 gets the list keyed "1" and index 1 gets the list keyed "0".
        mFaceLists.Add(AbstractSingleton<GameDB>.Instance.geCreateCharInfos("1"));
        mFaceLists.Add(AbstractSingleton<GameDB>.Instance.geCreateCharInfos("0"));

		// Both gender indices load the same list, keyed "2".
		mHairLists.Add(AbstractSingleton<GameDB>.Instance.geCreateCharInfos("2"));
		mHairLists.Add(AbstractSingleton<GameDB>.Instance.geCreateCharInfos("2"));

		mGenderTxt = NGUITools.FindInParents<UILabel>(GameObject.Find("sprite_label"));
		mFaceSprite = NGUITools.FindInParents<UISprite>(GameObject.Find("Face_Sprite"));
		mFaceTxt = NGUITools.FindInParents<UILabel>(GameObject.Find("FaceTitle_label"));
		mHairTxt = NGUITools.FindInParents<UILabel>(GameObject.Find("hairTitle_label"));
	}
	
	// mGenderTxt와 mFaceTxt에 텍스트를 입력해줄 함수
	public void MakeFace()
	{
	    //성별 Label/Sprite 설정
	    mGenderTxt.text = mGenderName[mFaceBtnIdx];
	    // The face sprite is chosen from the gender index, not from the face index.
	    mFaceSprite.spriteName = mFaceImageName[mFaceBtnIdx];
	    //걔들 Id 리스트
		mFaceList = mFaceLists[mFaceBtnIdx];
		mHairList = mHairLists[mFaceBtnIdx];
		
		//클래스별 기본 얼굴/헤어
		if(mAccountInfo.byClass == PlayerClass.TOY) // 토이 남성.
		{
		    // The default index must be within the list just chosen; for TOY the face list needs
		    // at least seven entries. A class other than these three keeps the previous indices.
		    mFaceIndex = 6;
		    mHairIndex = 0;
		}
		else if(mAccountInfo.byClass == PlayerClass.RANGER) // 레인저 여성.
		{
		    mFaceIndex = 4;
		    mHairIndex = 2;
		}
		else if(mAccountInfo.byClass == PlayerClass.PANDA) // 판다 남성.
		{
		    mFaceIndex = 0;
		    mHairIndex = 0;
		}
		SetFaceName();
		SetHairName();
	}
	
#region label 설정
	//얼굴 이름 설정
	private void SetFaceName()
	{
	    GameDB.Items faceData;
        // The list entry is an item id. If GetData finds no record for it, neither the label nor
        // the model changes.
        int faceIndex = mFaceList[mFaceIndex];
        
        if(AbstractSingleton<GameDB>.Instance.GetData(faceIndex, out faceData,false))
        {
            mFaceTxt.text = AbstractSingleton<GameDB>.Instance.GetText(faceData.ItemNameID);

            if(mPlayerModel)
            {
                // The chosen face is put on the preview model as a face-slot item through its
                // InventoryBox.
                CommonItem newItem = new CommonItem();
                newItem.itemid    = faceIndex; // 현재 선택중인 얼굴 아이템 번호.
                newItem.slot      = (byte)ItemPart.PART_FACE;

                mPlayerModel.GetComponent<InventoryBox>().UpdateItemImage((ItemPart)newItem.slot, newItem);
            }
        }
	}
	
	// 헤어 이름 설정
	private void SetHairName()
	{
	    GameDB.Items hairData;
        int HairIndex = mHairList[mHairIndex];
        
        if(AbstractSingleton<GameDB>.Instance.GetData(HairIndex, out hairData,false))
        {
            mHairTxt.text = AbstractSingleton<GameDB>.Instance.GetText(hairData.ItemNameID);

            if(mPlayerModel)
            {
                CommonItem newItem = new CommonItem();
                newItem.itemid    = HairIndex; // 현재 선택중인 헤어 아이템 번호.
                newItem.slot      = (byte)ItemPart.PART_HAIR;

                mPlayerModel.GetComponent<InventoryBox>().UpdateItemImage((ItemPart)newItem.slot, newItem);
            }
        }
	}
#endregion
	
#region 버튼 처리
	//성별 선택 버튼
	public void TouchGenderButton(GameObject sender)
	{
	    // Only the last five characters of the sender's name are checked, so the name must be at
	    // least five characters long. Any other suffix just refreshes with no index change.
	    string name = sender.name.Substring(sender.name.Length-5,5);
	    int ml = mGenderName.Length-1;
	    
	    if(name == "prev_")
	    {
	        // Wrap-around example: with two genders, ml is 1, so prev from 0 goes to 1 and next
	        // from 1 goes to 0.
	        mFaceBtnIdx = mFaceBtnIdx==0 ? ml : mFaceBtnIdx-1;
	    }
	    else if(name == "next_")
	    {
	        mFaceBtnIdx = mFaceBtnIdx+1 > ml ? 0 : mFaceBtnIdx+1;
	    }

	    // Changing gender resets face and hair to the class defaults through MakeFace.
	    MakeFace();
	}
	//얼굴 선택 버튼
	public void TouchFaceButton(GameObject sender)
	{
	    string name = sender.name.Substring(sender.name.Length-5,5);
	    // With an eight-entry list, ml is 7, so next from 7 wraps to 0. An empty list makes ml -1,
	    // and SetFaceName would then index out of range.
	    int ml = mFaceList.Length-1;
	    
	    if(name == "prev_")
	    {
	        mFaceIndex = mFaceIndex==0 ? ml : mFaceIndex-1;
	    }
	    else if(name == "next_")
	    {
	        mFaceIndex = mFaceIndex+1 > ml ? 0 : mFaceIndex+1;
	    }
	    
	    SetFaceName();
	}
	//머리 선택 버튼
	public void TouchHairButton(GameObject sender)
	{
	    string name = sender.name.Substring(sender.name.Length-5,5);
	    int ml = mHairList.Length-1;
	    
	    if(name == "prev_")
	    {
	        mHairIndex = mHairIndex==0 ? ml : mHairIndex-1;
	    }
	    else if(name == "next_")
	    {
	        mHairIndex = mHairIndex+1 > ml ? 0 : mHairIndex+1;
	    }
	    
	    SetHairName();
	}
	
	// 타이틀 이동
	public void TouchCancleButton(GameObject sender)
	{
        // Cancel requests the town scene; the sender is unused, which is why Update can pass null.
        AbstractGlobalInstance<CreateCharScene>.GetGlobalInstance().RequestChangeScene(GameConstants.TOWN_SCENE_NAME, null);
    }
	
	// 캐릭터 생성 전송(결과는 NetworkCreateCharacterResult에).
	public void TouchSelectButton( GameObject sender )
	{
		if( !isCreateCharacter )
			this.SendCreateCharacter();
	}
	
	// 캐릭터 생성 work 및 network send.
	private void SendCreateCharacter()
	{
		// An empty nickname makes the send a silent no-op, with no message shown.
		if( mNickNameLabel.text != string.Empty )
		{
			// This second check matters because Update calls SendCreateCharacter directly,
			// bypassing the guard in TouchSelectButton.
			if( !this.isCreateCharacter )
			{
		        AbstractSingleton<Logger>.Instance.DE_LOG("Send create character. index: " + Network.manualSlotIndex +
			                        " name: " + mNickNameLabel.text +
			                        " Class: " + mAccountInfo.byClass +
			                        " Face: " + mFaceList[mFaceIndex] +
			                        " Dress: " + mHairList[mHairIndex]);
			    // 캐릭터 생성 전송 패킷.
			    //캐릭터 생성 할 때 갱신
				this.isCreateCharacter =true;
				
		        // The waiting message box opened here is hidden again at the top-center slot on
		        // success.
		        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox( AbstractSingleton<GameDB>.Instance.GetText(194880), false, CommonGUIControl.MessageBox.TOP_CENTER, null );
		        
		        // NetworkCreateCharacterResult의 콜백 함수를 지정한다
		        CallbackHandler callback = new CallbackHandler( this.gameObject, "NetworkCreateCharacterResult" );

				// 네트웍에 캐릭터 생성을 전송한다.
				Network.Instance.CreateCharacter(mAccountInfo.slot, mNickNameLabel.text , mAccountInfo.byClass , (byte)this.mFaceList[mFaceIndex], (byte)this.mHairList[mHairIndex], callback );
			}
		}
	}
	
	// 캐릭터 생성 확인.
	private void NetworkCreateCharacterResult( object value )
	{
	    // The value is unboxed as an int result code.
	    int result = ( int )value;
		if( result == (int)CharacterCreateResult.CREATE_OK )
		{
            // 로딩창 닫기
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().HideMessageBox(CommonGUIControl.MessageBox.TOP_CENTER, true);
            // 타운으로 가는 씬 연출
            AbstractSingleton<MainManager>.Instance.PlayerCreateNnnGuide(true);
		}
		else
		{
            // Clearing the flag on failure lets the player retry; on success it stays set, so no
            // second request can go out.
            this.isCreateCharacter = false;
            AbstractSingleton<Logger>.Instance.LOG_ERROR("NetworkCreateCharacterResult_error result code : " + result);
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox( AbstractSingleton<GameDB>.Instance.GetText(194853) + " : " + result + "]", false, CommonGUIControl.MessageBox.TOP_CENTER, null );
		}
	}
	
	private void Update()
	{
	    if(Input.GetKeyDown(KeyCode.Return))
	    {
	        // Return sends when the create button is active in the hierarchy and otherwise acts as
	        // cancel. Awake hides that button, so cancel is the path until something activates it.
	        if(mCreateBtnObject.activeInHierarchy)
	        {
		        this.SendCreateCharacter(); // 캐릭터 생성 work 및 network send.
	        }
	        else
	        {
				TouchCancleButton(null);
	        }
	    }
	}
#endregion
}
