/*
 * A chargeable room prop: while the local player stands inside its trigger box it is charging
 * there, and leaving the box for more than a second cancels the charge. Awake loads the model,
 * gives the room 10 HP and picks the popup text IDs from chargeType. Entering the trigger calls
 * StartToCharge, and leaving it schedules CancelChargeMethod. Both report to the stage's result
 * board through chargingCharacter, the state the methods share. HP changes pass through SetHP: the
 * host sends them over the network, and a client applies incoming ones only while the local player
 * is not charging. HP 0 turns the room dead.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 에어룸.
/// </summary>
public partial class AirRoomLogic : AbstractLogic
{
    const int FULL_CHARGING_BONUS_STRENGTH = 100000;
    const int ZERO_CHARGING_BONUS_STRENGTH = 0 * PercentageParameter.DAMAGE_PER_STRENGTH;
    /// <summary>
    /// Invoke and CancelInvoke find the method by this string, so renaming CancelChargeMethod
    /// silently stops the delayed cancel.
    /// </summary>
    const string CANCEL_CHARGE_METHOD = "CancelChargeMethod";

    /// <summary>
    /// Set in Awake from chargeType; they stay 0 when chargeType matches neither branch.
    /// </summary>
    int cancelStringNumberID = 0;
    int successStringNumberID = 0;
    public string resourceName;
    public bool fixOutDirection = false;
    public int maxCharge = 90;
    public CompleteType chargeType = CompleteType.Incomplete;

    /// <summary>
    /// Set by StartToCharge and OnTriggerExit, cleared by CancelChargeMethod; IsSafeArea and both
    /// message methods read it.
    /// </summary>
    AbstractLogic chargingCharacter = null;

    Vector3 knockBackTarget = Vector3.zero;
    
    protected override void Awake()
    {
        base.Awake();

        // Maximum and current HP are both 10, so CanStartCharge holds from the start.
        int fullHP = 10;
        // AddCachedComponent runs before appearanceObject and parameter are used, here and in
        // MakeCollider.
        AddCachedComponent<AppearanceObject>();
        appearanceObject.LoadModel(resourceName, true);
        AddCachedComponent<Parameter>();
        parameter.RedefineHP(fullHP);
        parameter.SetCurrentHP(fullHP);

        if (chargeType == CompleteType.Complete)
        {
            cancelStringNumberID = (int) InGDB.KEY_PROP_OASIS_CANCEL;
            successStringNumberID = (int) InGDB.KEY_PROP_OASIS_SUCCESS;
        }
        else if(chargeType == CompleteType.Incomplete)
        {
            cancelStringNumberID = (int) InGDB.KEY_PROP_BODYGUARD_CANCEL;
            successStringNumberID = (int) InGDB.KEY_PROP_BODYGUARD_SUCCESS;
        }
    }

    private void Start()
    {
    }

    public override void MakeCollider()
    {
        AddCachedComponent<AppearanceObject>();
        appearanceObject.LoadModel(resourceName, true);
        // Without a model the default box spans min (-75,0,-75) to max (75,100,75), giving center
        // (0,50,0) and size (150,100,150), and it is only created when no BoxCollider exists. With
        // a model, any existing box is resized to the model's bounds.
        if (string.IsNullOrEmpty(resourceName))
        {
            BoxCollider bounds = GetComponent<BoxCollider>();
            if (bounds == null)
            {
                Vector3 min = new Vector3(-75, 0, -75);
                Vector3 max = new Vector3(75, 100, 75);

                bounds = AddCachedComponent<BoxCollider>();
                bounds.center = (min + max) / 2;
                bounds.size = max - min;
                bounds.isTrigger = true;
            }
        }
        else
        {
            Vector3 minBounds, maxBounds;
            MovableObject.GetBounds(this.gameObject, out minBounds, out maxBounds, false);
            BoxCollider bounds = GetComponent<BoxCollider>();
            if (bounds == null)
            {
                bounds = AddCachedComponent<BoxCollider>();
            }
            bounds.center = (minBounds + maxBounds) / 2;
            bounds.size = maxBounds - minBounds;
            bounds.isTrigger = true;
        }
    }

    public override void SetHP(int hp, bool share = true)
    {
        // Comparing HP before and after base.SetHP means only a real change is broadcast; setting
        // 10 when HP is already 10 sends nothing.
        int beforeHP = parameter.GetHP();
        base.SetHP(hp, share);
        bool hitted = (parameter.GetHP() != beforeHP);

        // This tests the requested hp, not the stored value.
        if (hp == 0)
        {
            if (appearanceObject)
            {
                appearanceObject.ChangeAppearance(ClassState.DEAD);
            }

            BeDead();
        }

        // Network paths pass share false, so HP received from the network is not sent back out.
        if (hitted && share)
        {
            if (Network.Instance.isHost)
            {
                // The new hp fills both HP arguments, and the other values are sent as 0.
                Network.Instance.SendComponentDamage(networkObject.classType, networkObject.networkID, transform.position,
                                                0, 0, 0, NetworkCommand.DAMAGE_KIND_NATURAL,
                                                hp, hp);
            }
        }
    }

    /// <summary>
    /// The state argument is ignored; only hp is applied, without resharing.
    /// </summary>
    public override void SetNetworkState(int state, int hp)
    {
        SetHP(hp, false);
    }

    public override void ChangeNetworkState(int state, int hp, int damage)
    {
        // While the local player charges here, incoming HP changes are dropped; a negative hp is
        // also ignored because DEAD_HP is 0.
        if (IsSafeArea() == false)
        {
            if (hp >= DEAD_HP)
            {
                ReceiveDamage(hp, damage);
            }
        }
    }

    override protected void ReceiveDamage(int resultHP, int damage, List<float> displayFrames = null, int element = 0, float elementResistance = 0)
    {
        // The damage amount and element values are unused; resultHP is applied directly.
        SetHP(resultHP, false);
    }

    public override int CanGiveTargetEffect(NetworkObject target, int targetEffect)
    {
        return NetworkCommand.TARGET_EFFECT_NONE;
    }

    public override void TransformToNetworkObject()
    {
        int hp;
        if (parameter != null)
        {
            hp = parameter.GetHP();
        }
        else
        {
            // Falls back to 10, the same HP Awake gives.
            hp = 10;
        }

        // In client-only mode the room is shown and entered locally; otherwise its entry is sent
        // to the network with the current HP.
        if (AbstractSingleton<MainManager>.Instance.clientOnly)
        {
            OnBecameVisible();
            SetNetworkState(ClassState.IN, hp);
        }
        else
        {
            Network.Instance.SendComponentIn(networkObject.classType, networkObject.networkID, gameObject, hp, networkObject.classID, hp);
        }
    }

    void ShowSelfMessage()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("ShowMessage: " + chargeType);
        // Needs chargingCharacter set, which StartToCharge does before calling this.
        PlayerLogic character = chargingCharacter.GetComponent<PlayerLogic>();
        NetworkObject characterNetwork = chargingCharacter.GetComponent<NetworkObject>();
        if (characterNetwork.IsMyCharacter())
        {
            // The result board and popup appear only for the local character.
            stageObject.RegisterShowResultBoard(true, this);
            inGameUIControl.propMessagePopupManager.ShowPropPopup(InGameUIControl.PROP_TYPE.MESSAGE_PATTERN1,
                AbstractSingleton<GameDB>.Instance.GetText(cancelStringNumberID),
                string.Empty,
                0, 50,
                0.5f, true, 3);
        }

        // The incomplete type plays its sound for any charging character.
        if (chargeType == CompleteType.Incomplete)
        {
            AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_OASIS, 0.3f, 1.0f);
        }
    }

    public void ShowOtherMessage()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("ShowMessage: " + chargeType);
        // Unlike ShowSelfMessage, this checks for a null character and logs an error instead.
        if (chargingCharacter != null)
        {
            PlayerLogic character = chargingCharacter.GetComponent<PlayerLogic>();
            NetworkObject characterNetwork = chargingCharacter.GetComponent<NetworkObject>();
            if (characterNetwork.IsMyCharacter())
            {
                inGameUIControl.propMessagePopupManager.ShowPropPopup(InGameUIControl.PROP_TYPE.MESSAGE_PATTERN1,
                    AbstractSingleton<GameDB>.Instance.GetText(successStringNumberID),
                    string.Empty,
                    0, 50,
                    0.5f, true, 3);
            }
        }
        else
        {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("AirRoom:ShowOtherMessage - Character is null");
        }
    }

    public bool StartToCharge(AbstractLogic target)
    {
        // The target is stored even when the room cannot be charged and false is returned.
        chargingCharacter = target;
        knockBackTarget = target.transform.position;

        if (CanStartCharge())
        {
            ShowSelfMessage();
            return true;
        }
        else
        {
            return false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        NetworkObject networkObject = other.GetComponent<NetworkObject>();
        if (networkObject != null)
        {
            if (networkObject.IsMyCharacter())
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("OnTriggerEnter");
                // Cancelling the pending cancel keeps the charge when the player leaves and
                // re-enters within one second.
                CancelInvoke(CANCEL_CHARGE_METHOD);
                // StartToCharge repeats this check; here it only decides whether to log and call.
                if (CanStartCharge())
                {
                    AbstractSingleton<Logger>.Instance.DE_LOG("StartToCharge:" + name);
                    StartToCharge(networkObject.GetLogic());
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        NetworkObject networkObject = other.GetComponent<NetworkObject>();
        if (networkObject != null)
        {
            if (networkObject.IsMyCharacter())
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("OnTriggerExit");
                // The character is stored again so the delayed cancel knows whom to report.
                chargingCharacter = networkObject.GetLogic();
                // Cancelling waits 1 second; OnTriggerEnter can still stop it.
                Invoke(CANCEL_CHARGE_METHOD, 1f);
            }
        }
    }

    void CancelChargeMethod()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("Cancel to charge:" + chargingCharacter);
        if (chargingCharacter != null)
        {
            NetworkObject netObj = chargingCharacter.GetNetworkObject();
            if (netObj.IsMyCharacter())
            {
                // False marks the charge as ended on the result board; StartToCharge's path
                // registered true.
                stageObject.RegisterShowResultBoard(false, this);
            }
            // Clearing the character ends IsSafeArea, so network HP changes apply again.
            chargingCharacter = null;
        }
    }

    // The HP of a used-up room; its appearance and network states; the popup texts of the two
    // kinds of room (an oasis completes the charge, a bodyguard does not).
    const int DEAD_HP = 0;

    static class ClassState
    {
        public const int IN = RUNTIME_CONSTANTS.STATE_NORMAL;
        public const int DEAD = RUNTIME_CONSTANTS.HP_VAL_DEAD;
    }

    enum InGDB
    {
        KEY_PROP_OASIS_CANCEL = 205005,
        KEY_PROP_OASIS_SUCCESS = 205006,
        KEY_PROP_BODYGUARD_CANCEL = 205007,
        KEY_PROP_BODYGUARD_SUCCESS = 205008,
    }

    // A natural damage (no attacker, no skill); the room gives no target effect (see
    // AbstractLogic.CanGiveTargetEffect: above 0 is not given).
    static class NetworkCommand
    {
        public const int DAMAGE_KIND_NATURAL = 0;
        public const int TARGET_EFFECT_NONE = 1;
    }

    /// <summary>
    /// The component of the type, added when the room has none, and taken into the logic's own
    /// components.
    /// </summary>
    T AddCachedComponent<T>() where T : Component
    {
        T component = GetComponent<T>();
        if (component == null)
        {
            // An existing component is reused, so repeated calls from Awake and MakeCollider add
            // no duplicates.
            component = gameObject.AddComponent<T>();
        }
        CacheComponents();
        return component;
    }

    /// <summary>
    /// The local player is charging in the room: it is safe there, and damage from the network
    /// does not reach the room meanwhile.
    /// </summary>
    bool IsSafeArea()
    {
        return chargingCharacter != null && chargingCharacter.GetNetworkObject() != null
            && chargingCharacter.GetNetworkObject().IsMyCharacter();
    }

    /// <summary>
    /// A room that still has HP can be charged in.
    /// </summary>
    bool CanStartCharge()
    {
        // False when the logic has no Parameter component.
        return parameter != null && parameter.GetHP() > DEAD_HP;
    }
}
