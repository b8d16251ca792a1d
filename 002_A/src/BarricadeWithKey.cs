/*
 * A barricade that opens for a character who holds a key item. The item type and required count
 * depend on skillLevel. While a player stands in the trigger child, Update checks that character
 * every frame. After the player has stayed longer than noticeCheckTime with a valid key, one call
 * removes the item, sets HP to zero and shows a popup. OpenBarricade rebuilds the keyBox and
 * trigger children, copying their old transforms and collider size, keeps the "cube_face" pose,
 * and creates an inactive closeBox once. The closeBox enter handler counts party members still to
 * arrive and calls ChangeToDestroyMobs when none remain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BarricadeWithKey : Barricade
{
   /// <summary>
   /// Resource name passed to AppearanceObject.Setup for the key box. When it is null or empty,
   /// Awake skips key box setup and OpenBarricade does not rebuild keyBox.
   /// </summary>
   public string keyBoxResource = "PropBarricadeKey";
   public GameObject keyBox;
   public GameObject trigger;
   public GameObject closeBox;
   /// <summary>
   /// Seconds the player must stay inside the trigger before an item check acts. It is compared
   /// with MainManager time minus _checkTimer.
   /// </summary>
   public float noticeCheckTime = 0.5f;

   /// <summary>
   /// World pose of the "cube_face" child. InitializeRangeShowProp records it before its base call,
   /// and Awake writes it back afterwards, so the range-display setup does not move that child.
   /// </summary>
   public bool _hasOldPoint = false;
   public Vector3 _oldPointPos = Vector3.zero;
   public Quaternion _oldPointRot = Quaternion.identity;
   public Vector3 _oldPointScale = Vector3.one;

   /// <summary>
   /// Set by ShowMessageBox and cleared on trigger exit. In tutorial modes it keeps the lock popup
   /// from repeating every frame while the player stays inside.
   /// </summary>
   private bool _isNoticeCloseClosed;
   /// <summary>
   /// Time at which the player entered the trigger. It is 0 after exit. A value of -1 makes the
   /// dwell gate pass at once: at time 10, 10 - (-1) = 11, which exceeds 0.5.
   /// </summary>
   private float _checkTimer;
   /// <summary>
   /// Character whose items are checked. While it is null, CkeckItemStatement does nothing.
   /// </summary>
   private AbstractLogic _noticedLogic;
   /// <summary>
   /// Required key count in ContainsBarricadeKey and offset added to the PROP_TYPE popup values.
   /// For example, 2 selects BARRICADE_NORMAL + 2.
   /// </summary>
   public int skillLevel;

   // 通知済みの味方を記録する辞書
   private Dictionary<AbstractLogic,bool> _partnerDic;
   // closeBoxを再度閉じるためのもの
   private Dictionary<AbstractLogic,bool> _openDic;

   protected override void Awake()
   {
      // The base setup runs first, so keyBox, keyBoxResource and the range display below work on
      // the base-initialised object.
      base.Awake();

      // A key box already placed in the scene gets its appearance and is made indestructible. The
      // box rebuilt in OpenBarricade is made destructible instead.
      if(keyBox != null)
      {
         if(!string.IsNullOrEmpty(keyBoxResource))
         {
            keyBox.GetComponent<AppearanceObject>().Setup(keyBoxResource,true);
            Parameter param = keyBox.GetComponent<Parameter>();
            if(param != null)
            {
               param.SetDeath(false);
               param.SetDestructible(false);
            }
         }
      }
      InitializeRangeShowProp();
      if(_hasOldPoint)
      {
         Transform tmp = AppearanceObject.FindChildRecurse("cube_face",transform);
         if(tmp != null)
         {
            tmp.position = _oldPointPos;
            tmp.rotation =  _oldPointRot;
            tmp.localScale = _oldPointScale;
         }
      }
   }

   /// <summary>
   /// アビリティ効果範囲表示オブジェクトの初期化に使用してください.
   /// 設定した矩形が大きさの値になります.
   /// </summary>
   public override void InitializeRangeShowProp()
   {
      // The pose is captured before base.InitializeRangeShowProp. Awake can then restore it after
      // the base call changes the hierarchy.
      Transform tmp = AppearanceObject.FindChildRecurse("cube_face",transform);
      if(tmp != null)
      {
         _hasOldPoint = true;
         _oldPointPos = tmp.position;
         _oldPointRot = tmp.rotation;
         _oldPointScale = tmp.localScale;
      }
      else
      {
         _hasOldPoint = false;
      }

      base.InitializeRangeShowProp();

      // 内部機構用の透明Boxはそのままで削除
      if(keyBox != null)
      {
         // Only the key box's appearance is removed for the range display. The keyBox object
         // itself stays.
         keyBox.GetComponent<AppearanceObject>().DestroyForInitializeRangeShowProp();
      }
   }

   public override void OpenBarricade()
   {
      bool hasOldEyeCatchPos = false;
      Vector3 oldEyeCatchPos = Vector3.zero;
      Quaternion oldEyeCatchRot = Quaternion.identity;
      Vector3 oldEyeCatchScale = Vector3.one;

      // The eye-catch pose is saved before base.OpenBarricade and restored further down. The
      // rebuild therefore leaves a placed "cube_face" where it was.
      Transform eyeCatch = AppearanceObject.FindChildRecurse("cube_face",transform);
      if(eyeCatch != null)
      {
         hasOldEyeCatchPos = true;
         oldEyeCatchPos = eyeCatch.position;
         oldEyeCatchRot = eyeCatch.rotation;
         oldEyeCatchScale = eyeCatch.localScale;
      }
      base.OpenBarricade();
      if(!string.IsNullOrEmpty(keyBoxResource))
      {
         // The new KeyBox takes the old one's local transform, or (3,3,3) if there was none. The
         // old object is destroyed only after the copy.
         GameObject before_keyBox = keyBox;
         keyBox = new GameObject("KeyBox");
         keyBox.transform.parent = transform;
         if(before_keyBox)
         {
            keyBox.transform.localPosition = before_keyBox.transform.localPosition;
            keyBox.transform.localRotation = before_keyBox.transform.localRotation;
            keyBox.transform.localScale = before_keyBox.transform.localScale;
         }
         else
         {
            keyBox.transform.localPosition = new Vector3(3f,3f,3f);
            keyBox.transform.localRotation = Quaternion.identity;
            keyBox.transform.localScale = Vector3.one;
         }

         // keyBox
         AppearanceObject keyBoxApp = keyBox.AddComponent<AppearanceObject>();
         keyBoxApp.Setup(keyBoxResource,true);
         Parameter keyBoxParam = keyBox.AddComponent<Parameter>();
         keyBoxParam.SetDeath(false);
         // Unlike the scene key box set up in Awake, the rebuilt box can be destroyed.
         keyBoxParam.SetDestructible(true);
         if(before_keyBox)
         {
            Definitions.DestroyImmediate(before_keyBox);
         }
      }

      // trigger
      GameObject beforeTrigger = trigger;
      // The trigger is rebuilt the same way. With no previous trigger, its position depends on
      // whether a keyBox exists: (3,3,-3) if one does, otherwise (1.25,1.25,1).
      trigger = new GameObject("Trigger");
      trigger.transform.parent = transform;
      if(beforeTrigger)
      {
         trigger.transform.localPosition = beforeTrigger.transform.localPosition;
         trigger.transform.localRotation = beforeTrigger.transform.localRotation;
         trigger.transform.localScale = beforeTrigger.transform.localScale;
      }
      else
      {
         trigger.transform.localPosition = keyBox != null ? new Vector3(3f,3f,-3f) : new Vector3(1.25f,1.25f,1f);
         trigger.transform.localRotation = Quaternion.identity;
         trigger.transform.localScale = Vector3.one;
      }
      BoxCollider triggerCollider = trigger.AddComponent<BoxCollider>();
      // The old collider's center and size are reused. If there is none, a 25×50×25 box centred on
      // the trigger is used.
      BoxCollider boxCollider = beforeTrigger != null ? beforeTrigger.GetComponent<BoxCollider>() : null;
      if(boxCollider)
      {
         triggerCollider.center = boxCollider.center;
         triggerCollider.size = boxCollider.size;
      }
      else
      {
         triggerCollider.center = Vector3.zero;
         triggerCollider.size = new Vector3(25f,50f,25f);
      }
      triggerCollider.isTrigger = true;
      // The notifier forwards trigger events to this barricade's GameObject. No method names are
      // set here, unlike the closeBox notifier below.
      CollisionNotifier triggerNotifier = trigger.AddComponent<CollisionNotifier>();
      triggerNotifier.noticeTarger = gameObject;

      // The resource body's "cube_face" is moved onto the trigger only when no earlier pose was
      // saved. Otherwise the restore at the end decides its pose.
      var resouceBody = appearanceObject.GetResourceBody();
      if(resouceBody != null)
      {
         Transform eyeCatchByCameraBody = AppearanceObject.FindChildRecurse("cube_face",resouceBody.transform);
         if(!hasOldEyeCatchPos)
         {
            if(eyeCatchByCameraBody != null)
            {
               eyeCatchByCameraBody.position = trigger.transform.position;
            }
         }

      }
      // The old trigger is destroyed only after its transform and collider values have been
      // copied.
      if(beforeTrigger)
      {
         Definitions.DestroyImmediate(beforeTrigger);

      }

      if(hasOldEyeCatchPos)
      {
         // The child is looked up again because base.OpenBarricade may have replaced the hierarchy
         // since the first lookup.
         eyeCatch = AppearanceObject.FindChildRecurse("cube_face",transform);
         if(eyeCatch != null)
         {
            eyeCatch.position = oldEyeCatchPos;
            eyeCatch.rotation =  oldEyeCatchRot;
            eyeCatch.localScale = oldEyeCatchScale;
         }
      }

      // closeBox is exsit ?
      if(closeBox == null)
      {
         // 検知範囲を広げる
         closeBox = new GameObject("CloseBox");
         // Created only once: a 15-unit cube centred on the barricade. Its events go to the two
         // named handlers below, and it starts inactive.
         closeBox.transform.parent = transform;
         closeBox.transform.localPosition = Vector3.zero;
         closeBox.transform.localRotation = Quaternion.identity;
         closeBox.transform.localScale = Vector3.one;

         triggerCollider = closeBox.AddComponent<BoxCollider>();
         triggerCollider.center = Vector3.zero;
         triggerCollider.size = new Vector3(15f,15f,15f);
         triggerCollider.isTrigger = true;
         triggerNotifier = closeBox.AddComponent<CollisionNotifier>();
         triggerNotifier.noticeTarger = gameObject;
         triggerNotifier.enterTriggerMethod = "OnTriggerEnterFromCloseBox";
         triggerNotifier.exitTriggerMethod = "OnTriggerExitFromCloseBox";
         closeBox.SetActive(false);
      }
   }

   /// <summary>
   /// closeBox内に指定したRigidBodyが入ったときに呼ばれます.
   /// <param name="other">指定したRigidBodyのColliderコンポーネント</param>
   /// </summary>
   protected void OnTriggerEnterFromCloseBox(Collider other)
   {
      // Only the player's first entry builds _openDic. It holds every party member not already
      // recorded in _partnerDic. Later player entries find _openDic set and do nothing.
      PlayerLogic player = other.GetComponent<PlayerLogic>();
      if(player != null)
      {
         AbstractSingleton<Logger>.Instance.DE_LOG("プレイヤーがcloseBoxの範囲に入りました ");
         if(_openDic == null)
         {
            _openDic = new Dictionary<AbstractLogic,bool>();
            var party = player.GetPartnerList();
            if(party != null)
            {
               foreach(var member in party)
               {
                  if(member.Value == null)
                     continue;
                  foreach(var memberLogic in member.Value)
                  {
                     if(_partnerDic == null || _partnerDic.ContainsKey(memberLogic) == false)
                     {
                        // まだ閉じていない味方を追加する
                        _openDic[memberLogic] = true;
                     }
                  }
               }
            }
            // パーティの登録が終わったら通知の味方辞書はいらない
            _partnerDic = null;
            AbstractSingleton<Logger>.Instance.DE_LOG("残りの味方数 " + _openDic.Count.ToString());
         }
      }
      // A partner arriving before the player is stored in _partnerDic. After the player has
      // arrived, the partner is removed from _openDic.
      PartnerLogic partner = other.GetComponent<PartnerLogic>();
      if(partner != null)
      {
         if(_openDic == null)
         {
            // 最初から誰もいない場合はここに来る
            if(_partnerDic == null)
            {
               _partnerDic = new Dictionary<AbstractLogic,bool>();
            }
            _partnerDic[partner] = true;
            AbstractSingleton<Logger>.Instance.DE_LOG("最初から入っていた仲間 でした 残り" + _partnerDic.Count.ToString());
         }
         else
         {
            var sucess =_openDic.Remove(partner);
            AbstractSingleton<Logger>.Instance.DE_LOG("味方の数は " + _openDic.Count.ToString());
         }
      }

      // When no party members remain, mobs switch to destroy mode and closeBox is deactivated,
      // which stops further events. Example: 3 partners with 1 already inside gives a count of 2,
      // and two more entries bring it to 0. An empty party fires on the player's entry.
      if(_openDic != null)
      {
         // 全員揃ったら準備完了
         if(_openDic.Count == 0)
         {
            ChangeToDestroyMobs();
            if(closeBox)
            {
               // closeBoxを再び非アクティブにする
               closeBox.SetActive(false);
            }
         }
      }

   }

   /// <summary>
   /// closeBox範囲から指定したRigidBodyが出たときに呼ばれます.
   /// <param name="other">指定したRigidBodyのColliderコンポーネント</param>
   /// </summary>
   protected void OnTriggerExitFromCloseBox(Collider other)
   {
      // Exits only log. Neither dictionary changes, so leaving does not undo progress.
      PlayerLogic player = other.GetComponent<PlayerLogic>();
      if(player != null)
      {
         AbstractSingleton<Logger>.Instance.DE_LOG("プレイヤーがcloseBoxの範囲から出ていきました");
      }
   }

   protected override void OnTriggerEnter(Collider other)
   {
      PlayerLogic player = other.GetComponent<PlayerLogic>();
      if(player != null)
      {
         AbstractSingleton<Logger>.Instance.DE_LOG("プレイヤーがTriggerの範囲に入りました");
         // Starts the dwell timer and chooses the character that Update will check.
         _checkTimer = AbstractSingleton<MainManager>.Instance.GetTime();
         _noticedLogic = other.GetComponent<AbstractLogic>();
      }
   }

   protected override void OnTriggerExit(Collider other)
   {
      PlayerLogic player = other.GetComponent<PlayerLogic>();
      if(player != null)
      {
         AbstractSingleton<Logger>.Instance.DE_LOG("プレイヤーがTriggerの範囲から出た");
         // Clearing the timer, character and popup flag stops checks. It also lets the tutorial
         // popup show again on the next entry.
         _checkTimer = 0;
         _noticedLogic = null;
         _isNoticeCloseClosed = false;
      }
   }
   
   /// <summary>
   /// HP is mirrored to the keyBox Parameter and its appearance refreshed. At zero the trigger is
   /// deactivated, which ends its collider events.
   /// </summary>
   public override void SetHP(int hp,bool share=true)
   {
      base.SetHP(hp,share);
      if(keyBox)
      {
         keyBox.GetComponent<Parameter>().SetHP(hp);
         keyBox.GetComponent<AppearanceObject>().ApplyChangeMobResource();
      }
      if(hp == 0 && trigger != null)
      {
         trigger.SetActive(false);
      }
   }

   // メッセージを表示
   private void ShowMessageBox(InGameItemType item,string text)
   {
      // Marks that a notice was shown. Only the tutorial branch reads this flag.
      _isNoticeCloseClosed = true;
      // The popup type is an enum offset by skillLevel. The LV2_BUFF family is used when the item
      // is the level 2 key.
      InGameUIControl.PROP_TYPE type = (InGameUIControl.PROP_TYPE)(InGameUIControl.PROP_TYPE.BARRICADE_NORMAL + skillLevel);
      if(item == InGameItemType.BARRICADE_SKILL_LEVEL_2)
      {
         // barricade_skill_level_2 を持っていると少し違うメッセージを表示
         type = (InGameUIControl.PROP_TYPE)(InGameUIControl.PROP_TYPE.BARRICADE_NORMAL_LV2_BUFF + skillLevel);
      }
      inGameUIControl.propMessagePopupManager.ShowPropPopup(
         type,text,string.Empty,2f,0.7f,-0.3f,true);
   }

   /// <summary>
   /// Only logs. The argument is ignored.
   /// </summary>
   public void NotifyMessageBoxHidden(System.Object o)
   {
      AbstractSingleton<Logger>.Instance.DE_LOG("ダイアログ消します");
   }


   private bool ContainsBarricadeKey(AbstractLogic noticed,InGameItemType itemType)
   {
      // A null character never holds a key.
      if(noticed == null)
      {
         return false;
      }
      // With a skill level, only a PartnerLogic holding at least skillLevel of the item qualifies.
      // Example: skillLevel 2 with 1 held returns false. A character without PartnerLogic also
      // fails. At skillLevel 0 anyone passes.
      if(skillLevel > 0)
      {
         // barricade_skill_level_1 / barricade_skill_level_2が有効
         var partner = noticed.GetComponent<PartnerLogic>();
         if(partner != null)
         {
            if(partner.getInstanceItemCount(itemType) >= skillLevel)
            {
               return true;
            }
         }
         return false;
      }
      // barricadeをそのまま開く
      return true;
   }

   /// <summary>
   /// アイテム効果を確認して内部的に開閉処理を行います.
   /// </summary>
   private void CkeckItemStatement(CompleteType completeType,InGameItemType itemType,int barricadelockText,int barricadeNormalText)
   {
      // Four gates must pass in order: matching complete type, a noticed character, dwell time
      // over noticeCheckTime, and a stage not yet complete.
      if(completeType == this.completeType)
      {
         if(_noticedLogic != null)
         {
            // ロジックがあるとき
            if((AbstractSingleton<MainManager>.Instance.GetTime() - _checkTimer) > noticeCheckTime)
            {
               // 一定時間以上とどまっている
               if(GetStageState() != STAGE_STATE.STAGE_COMPLETE)
               {
                  // The item must be held at all (>0) and must also pass the skillLevel count in
                  // ContainsBarricadeKey.
                  if(_noticedLogic.getInstanceItemCount(itemType) > 0)
                  {
                     if(ContainsBarricadeKey(_noticedLogic,itemType))
                     {
                        AbstractSingleton<Logger>.Instance.DE_LOG("アイテムを持っているキャラ名は" + name + " / " + itemType);
                        AbstractSingleton<Sound>.Instance.PlayEffectSound(
                           _noticedLogic.gameObject,CONSTANTS.SOUND_POP,0.1f,-1f);
                        // Removes the key, then SetHP(0) disables the trigger, so the opening runs
                        // from one check.
                        var sufface =  _noticedLogic.RemoveInstanceItem(itemType);

                        SetHP(0);

                        string text = string.Empty;
                        if(skillLevel > 0 && itemType == InGameItemType.BARRICADE_SKILL_LEVEL_1)
                        {
                           // スキルレベルがあり、開閉できるキーの持ち主ならば別のテキストを表示する
                           text = AbstractSingleton<GameDB>.Instance.GetText(TextData.TEXT_INTEGER_BARRICADE_SKILL_LEVEL_1);
                        }
                        else if(skillLevel > 0 && itemType == InGameItemType.BARRICADE_SKILL_LEVEL_2)
                        {
                           text = AbstractSingleton<GameDB>.Instance.GetText(TextData.TEXT_INTEGER_BARRICADE_SKILL_LEVEL_2);
                        }
                        else
                        {
                           // 通常時のメッセージ
                           text = AbstractSingleton<GameDB>.Instance.GetText(barricadeNormalText);
                        }

                        // Returning skips the tutorial branch after a successful opening.
                        ShowMessageBox(itemType,text);
                        return;
                     }
                  }
                  // Reached when the key is missing or too few are held. Only tutorial modes show
                  // a notice, and only once per stay.
                  if(AbstractSingleton<MainManager>.Instance.GetGameMode() == GameMode.TUTORIAL1 || AbstractSingleton<MainManager>.Instance.GetGameMode() == GameMode.TUTORIAL2)
                  {
                     if(_isNoticeCloseClosed == false)
                     {
                        if(ContainsBarricadeKey(_noticedLogic,itemType))
                        {
                           ShowMessageBox(itemType,AbstractSingleton<GameDB>.Instance.GetText(barricadelockText));
                        }
                        else
                        {
                           AbstractSingleton<Logger>.Instance.DE_LOG("（チュートリアルなので通知を行います）キャラ名は" + name + " / " + itemType + " / " + skillLevel);
                           // チュートリアルでは違うテキストを使う
                           _noticedLogic = null;
                           _checkTimer = -1f;
                           string text = string.Empty;
                           if(itemType == InGameItemType.BARRICADE_SKILL_LEVEL_1)
                           {
                              // The tutorial text is formatted with skillLevel as its argument.
                              text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(TextData.TEXT_INTEGER_BARRICADE_SKILL_LEVEL_1),skillLevel);
                           }
                           else if(itemType == InGameItemType.BARRICADE_SKILL_LEVEL_2)
                           {
                              text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(TextData.TEXT_INTEGER_BARRICADE_SKILL_LEVEL_2),skillLevel);
                           }
                           else
                           {
                              text = AbstractSingleton<GameDB>.Instance.GetText(barricadelockText);
                           }

                           ShowMessageBox(itemType,text);
                        }
                     }
                  }
               }
            }
         }
      }
   }

   /// <summary>
   /// アイテムを所持しているか確認を行います.
   /// </summary>
   private void CheckItemStatement(int barricadeNormalText = 74,int barricadelockText = 75)
   {
      // The level 1 key is checked before the level 2 key. Both calls share _noticedLogic and
      // _checkTimer, so the first can change what the second sees.
      CkeckItemStatement(CompleteType.BARRICADE_NORMAL,InGameItemType.BARRICADE_SKILL_LEVEL_1,TextData.TEXT_INTEGER_BARRICADE_LOCK,barricadeNormalText);
      CkeckItemStatement(CompleteType.BARRICADE_NORMAL,InGameItemType.BARRICADE_SKILL_LEVEL_2,TextData.TEXT_INTEGER_BARRICADE_LOCK,barricadelockText);
   }

   /// <summary>
   ///　アビリティ確認
   /// </summary>
   /// <param name="ability">アビリティコンポーネント.</param>
   /// <param name="itemType">キーとなるアイテムの種類.</param>
   public void KarmaShowBarricade(AbstractLogic ability,InGameItemType itemType)
   {
      // If the key check fails, the character plays the REFUSE action and nothing else happens.
      if(!ContainsBarricadeKey(ability,itemType)) 
      {
         AbstractSingleton<Logger>.Instance.DE_LOG("AppearanceLoadLogicによるバリケードで " + ability.name + " / " + itemType + " / " + skillLevel);
         ActionObject actionObject = ability.GetComponent<ActionObject>();
         if(actionObject)
         {
            actionObject.SetAction(ActionIndex.REFUSE,false,false,0f,false,0f,null,0f,0f,0,null,0f);
         }
         return;
      }
      _noticedLogic = ability;
      // A timer of -1 skips the dwell wait, so the checks below act immediately. _noticedLogic is
      // cleared afterwards so Update does not keep checking this character.
      _checkTimer = -1f;
      CheckItemStatement(74,75);
      AbstractSingleton<Logger>.Instance.DE_LOG(" AppearanceLoadLogicによるバリケードの所有アイテム名は  " + ability.name + " / " + itemType);
      _noticedLogic = null;
   }

   protected override void Update()
   {
      // Runs both item checks every frame with the default texts. Nothing happens until
      // OnTriggerEnter sets _noticedLogic.
      CheckItemStatement();
   }

   /// <summary>
   /// 破壊可能フラグを管理する
   /// </summary>
   private void CheckDestructible(CompleteType completeType,InGameItemType itemType)
   {
   // 破壊できる状態ならば壊れるように
      if(completeType == this.completeType)
      {
         if(GetStageState() != STAGE_STATE.STAGE_COMPLETE)
         {
            // The local player needs only any count of the item, with no skillLevel check and no
            // removal. Holding one makes the barricade open on sync.
            if(stageObject.GetMyPlayer().getInstanceItemCount(itemType) > 0)
            {
               AbstractSingleton<Logger>.Instance.DE_LOG("Keybox localPlayerが所有しているので破壊可能になる " + name + " / " + itemType);
               SetHP(0);
            }
         }
      }
   }

   public override void AfterAwakeSynchronizeCheck()
   {
      base.AfterAwakeSynchronizeCheck();
      // Runs after the base sync check, once for each key type.
      CheckDestructible(CompleteType.BARRICADE_NORMAL,InGameItemType.BARRICADE_SKILL_LEVEL_1);
      CheckDestructible(CompleteType.BARRICADE_NORMAL,InGameItemType.BARRICADE_SKILL_LEVEL_2);
   }

   protected override IEnumerator AfterDeath()
   {
      // After a 0.3 s delay, the children are rebuilt through OpenBarricade. completedBGM then
      // plays if one is assigned.
      yield return new WaitForSeconds(0.3f);
      OpenBarricade();
      if(completedBGM)
      {

         AbstractSingleton<Sound>.Instance.PlayBGM(completedBGM,0.2f,true);
      }
   }
}
