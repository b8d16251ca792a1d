/*
 * Keeps a character's hit points, shows damage and heal numbers above its head, applies state
 * messages from other players, and locks or unlocks its controls. Damage goes from ReceiveDamage
 * into SetHP, which stores the value through parameter, then into ShowDamage, which draws the
 * number at once or schedules repeated draws in a coroutine; a result of zero or less then calls
 * BeDead. RecoveryHP and RecoveryHPWithRate take the same SetHP path and show a heal number.
 * SetIntStrData turns incoming int and string pairs into movement, action, logic or status
 * changes, and LockBody switches input, movement, collider and RVO together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public partial class AbstractLogic : MonoBehaviour
{
    /// <summary>
    /// In this base version state and hp are not used; the only effect is stopping movement when
    /// this is the local player's character.
    /// </summary>
    public virtual void SetNetworkState( int state, int hp )
    {
        if ( networkObject.IsMyCharacter( ) )
        {
            ControllableObject.DisableMyCharacterMove( gameObject );
        }
    }

    /// <summary>
    /// The damage value is dropped here and only state and hp are passed on.
    /// </summary>
    public virtual void ChangeNetworkState( int state, int hp, int damage )
    {
        SetNetworkState( state, hp );
    }

    protected virtual void ReceiveDamage( int resultHP, int damage, List< float > displayFrames = null, int element = 0, float elementResistance = 0 )
    {
        // A negative damage is raised to zero, so ShowDamage draws nothing, because it only draws
        // values above zero; HP is still set from resultHP.
        if ( damage < 0 )
        {
            damage = 0;
        }
        
        if ( Logger.ENABLE_LOG )
        {
            Logger.Instance.DE_LOG( "name : " + parameter.name + " HP : " + resultHP + " / damage : " + damage );
        }

        // resultHP is already the final HP value, not an amount to subtract, and it is stored
        // before the death check.
        SetHP( resultHP, true );

        ShowDamage( damage, displayFrames, element, elementResistance );

        // Zero or less counts as dead, so a hit that lands exactly on 0 HP calls BeDead.
        if ( resultHP <= 0 )
        {
            bool b = BeDead( );
        }
    }

    public virtual void SetHP( int hp, bool share = true )
    {
        parameter.SetCurrentHP( hp, share );
    }

    /**
     * 데미지 표시를 위한 함수.
     * 데미지의 타입에 따라 마지막 인자값을 세팅하면 된다
     */
    public void ShowDamage( int damage, List< float > displayFrames = null, int element = 0, float elementResistance = 0 )
    {
        if ( damage > 0 )
        {
            // A null or empty list means one immediate draw.
            if ( displayFrames == null || displayFrames.Count == 0 )
            {
                ShowDamageBody( damage, element, elementResistance );
            }
            else
            {
                StartCoroutine( ShowDamageWithFrameDelay( damage, displayFrames, element, elementResistance ) );
            }
        }
    }

    private void ShowDamageBody( int damage, int element = 0, float elementResistance = 0 )
    {
        // The local player's own character uses ENEMY_DAMAGED_TO_ME, so its damage looks different
        // from damage on other characters.
        ShowNumberAboveHead( damage, ( networkObject.IsMyCharacter( ) ? NUMBER_TYPE.ENEMY_DAMAGED_TO_ME : NUMBER_TYPE.DAMAGED ), Vector3.zero, element, elementResistance );
    }

    /// <summary>
    /// Each entry is a wait in seconds, and the waits add up: a list of { 0.1, 0.2 } draws the same
    /// number at 0.1 s and again at 0.3 s.
    /// </summary>
    private IEnumerator ShowDamageWithFrameDelay( int damage, List< float > displayFrames, int element = 0, float elementResistance = 0 )
    {
        foreach ( var delay in displayFrames )
        {
            yield return new WaitForSeconds( delay );

            ShowDamageBody( damage, element, elementResistance );
        }
    }

    /**
     * 최대체력에 전달받은 비율을 곱한 만큼 체력을 회복한다
     * 0 < ratio < 1
     */
    public void RecoveryHPWithRate( float ratio )
    {
        // Example: MAX_HP 150 and ratio 0.3 give 45, which is rounded to the nearest integer.
        int restoreHP = Mathf.RoundToInt( parameter.MAX_HP * ratio );
        RecoveryHP( restoreHP );
    }

    /**
     * 넘어온 값만큼 체력을 회복하고 회복량을 표시한다
     */
    public void RecoveryHP( int recoveryHP )
    {
        // The amount is added to the current HP, and this method puts no upper limit on the sum.
        int resultHP = parameter.GetHP( ) + recoveryHP;
        SetHP( resultHP, true );
        // The number shown is the requested amount, not the real change in HP.
        ShowHeal( recoveryHP );

        if ( Logger.ENABLE_LOG )
        {
            Logger.Instance.DE_LOG( "Recovery HP : "+ recoveryHP );
        }
    }

    private void ShowHeal( int damage )
    {
        ShowNumberAboveHead( damage, ( networkObject.IsMyCharacter( ) ? NUMBER_TYPE.ME_HEALED : NUMBER_TYPE.HEALED ), Vector3.zero );
    }

    public void ShowEnergyAbsorb( int absorbAmount, bool isReceiveSkill, Vector3 absorbBulletPosition )
    {
        ShowEnergyAbsorbBody( absorbAmount, absorbBulletPosition, isReceiveSkill );
    }

    public virtual void SetIntStrData( int sender, int intData, string strData )
    {
        // Messages whose sender is this client's own uuid skip the three branches below, but a
        // STATUS message still applies below.
        if ( sender != Network.Instance.GetMyInfo().uuid )
        {
            if ( intData == Network.AUTHORITY_TRANSFER )
            {
                Logger.Instance.DE_LOG( "GetOwnership " + networkObject.networkID );

                // strData must be a numeric uuid, because int.Parse throws on other text; the
                // object it names gives the position passed to movableObject.
                int uuid = int.Parse( strData );

                NetworkObject co = Network.Instance.FindObject( NUID.BuildNUID( uuid ) );

                if ( co )
                {
                    if ( movableObject )
                    {
                        movableObject.ChangeInfoStatusToWillPop( co.GetTransform().position );
                    }
                }
            }
            else if ( intData == Network.ACTION )
            {
                Logger.Instance.DE_LOG( "receive action " + networkObject.networkID );

                // The action arrives as the number of an ActionIndex value.
                ActionIndex action = ( ActionIndex )int.Parse( strData );

                if ( actionObject )
                {
                    actionObject.SetAction( action, false, false );
                }
            }
            else if ( intData == Network.LOGIC )
            {
                // Expected form is "STATE_uuid", for example "HIT_42", which gives stateString
                // "HIT" and targetUuid "42"; empty pieces are removed, so strData needs at least
                // one non-empty token.
                string[] tokens = strData.Split( new string[] { "_" }, System.StringSplitOptions.RemoveEmptyEntries );

                string stateString = tokens[ 0 ];
                string targetUuid = null;

                if ( tokens.Length > 1 )
                {
                    targetUuid = tokens[ 1 ];
                }

                Logger.Instance.DE_LOG( name + ", [" + stateString + "] received" + "target id : " + targetUuid );

                // Only HIT and BE_DEAD are applied. If a target uuid is given but no object is
                // found for it, nothing happens.
                if ( PRESET_STATE.HIT == stateString || PRESET_STATE.BE_DEAD == stateString )
                {
                    if ( targetUuid != null )
                    {
                        int targetNetworkUuid = int.Parse( targetUuid );

                        NetworkObject target = Network.Instance.FindObject( NUID.BuildNUID( targetNetworkUuid ) );
                        
                        if ( target )
                        {
                            SetNetworkLogic( stateString, target.GetLogic( ) );
                        }
                    }
                    else
                    {
                        SetNetworkLogic( stateString );
                    }
                }
            }
        }

        // Status is applied for every sender, including this client itself.
        if ( intData == Network.STATUS )
        {
            SetStatus( strData, networkObject.IsMyCharacter( ) );
        }
    }

    /// <summary>
    /// The base version ignores actor and passes ActionIndex.INVALID as the action.
    /// </summary>
    public virtual void Lock( bool isLock, GameObject actor = null )
    {
        LockBody( isLock, ActionIndex.INVALID, true );
    }

    /// <summary>
    /// Locking turns off input, movement, the collider and RVO; unlocking turns each of them back
    /// on.
    /// </summary>
    public void LockBody( bool isLock, ActionIndex action = 0, bool doSomeActionOnLock = true )
    {
        ControllableObject co = GetComponent< ControllableObject >( );

        if ( co )
        {
            co.DisableInput( ( isLock ? true : false ) == true, ControllableObject.DisableInputReason.FOR_ACTION );
        }

        if ( movableObject )
        {
            movableObject.SetMovableMode( ( isLock ? true : false ) == false );
        }

        if ( collider )
        {
            collider.enabled = ( isLock ? true : false ) == false;
        }

        SetRVO( ( isLock ? true : false ) == false );

        // On lock, the logic moves to STATUS and the given action plays. On unlock, the character
        // returns to idle.
        if ( doSomeActionOnLock )
        {
            if ( isLock )
            {
                bool ret = SetNetworkLogic( LogicState.STATUS );

                if ( actionObject )
                {
                    actionObject.SetAction( action, false, false );
                }
            }
            else
            {
                ToIdle( );
            }
        }

        // Action buttons in the UI are switched only for the local player's character.
        if ( networkObject.IsMyCharacter( ) )
        {
            inGameUIControl.MakeActionEnabled( ( isLock ? true : false ) == false, false );
        }
    }

    public virtual void EventAttackAnimationFinished( )
    {

    }

    public virtual void EventDefaultAnimationFinished( )
    {
        ToIdle( );
    }

    public virtual void EventHappyAnimationFinished( )
    {
        ToIdle( );
    }

    public virtual void EventLobby2AnimationFinished( )
    {
        // Unlike EventAnimationFinishedOnlyIdleAnim, this does not check actionObject for null
        // first.
        actionObject.SetAction( ActionIndex.IDLE, false, false );
    }

    public virtual void EventKnockOutAnimationFinished( )
    {
    }

    public virtual void EventAnimationFinishedOnlyIdleAnim( )
    {
        if ( actionObject )
        {
            actionObject.SetAction( ActionIndex.IDLE, false, false );
        }
    }

    protected virtual void OutOfRangeAfterAttack( AbstractLogic target )
    {
        AfterAttack( false );
    }

    public static bool IsNoneNormalState( LogicState state )
    {
        // The result is true only for LIVING or IDLE; the ATTACK test does not change it.
        return ( state != LogicState.ATTACK )
            && ( state == LogicState.LIVING || state == LogicState.IDLE );
    }

    protected virtual ActionIndex GetNextAction( ActionIndex action )
    {
        return ActionIndex.INVALID;
    }

    protected virtual void AfterAttackBody( )
    {
        // Only the local player's character goes on to a queued attack, and only when the front of
        // actionQueue is a repeat-attack style. Peek leaves that entry in the queue.
        if ( networkObject != null && networkObject.IsMyCharacter() && actionQueue.Count > 0 && ActionObject.IsRepeatAttackStyle( actionQueue.Peek() ) )
        {
            if ( Logger.ENABLE_LOG )
            {
                Logger.Instance.DE_LOG( "Remain next action " + name );
            }

            bool b = SetAttackActionAndUpdateLastAction( false );
        }
    }
}
