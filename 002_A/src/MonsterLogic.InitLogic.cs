/*
 * Builds the monster's AI state tree once, wiring groups, states, commands and transitions under a
 * root group that is handed to the base InitLogic overload at the end. Spawn holes found in the
 * scene and a fixed spawn order are shared with the appear command and with illusion skills.
 * Control moves between logic and change by distance or being attacked. Inside change it cycles
 * through attack wait, idle, skill select and attack, or detours through moveHole, common and
 * appear to resurface at a hole. Skill states are read from GameDB for a fixed list of skill
 * actions.
 */
using UnityEngine;
using System.Collections.Generic;

// ●　モンスターAIロジック

public partial class MonsterLogic : AbstractLogic
{
	void InitLogic()
	{
		// 待機可能な穴スポーンポイントを作成.
		spawnHoles = new List<GameObject>();
		// i runs 3..11, so the names searched are SpawnHole4 through SpawnHole12; any missing
		// object is skipped, giving at most nine holes.
		for( int i=3; i<=11; i++ )
		{
			GameObject hole = GameObject.Find( "SpawnHole" + (i+1).ToString() );
			if( null != hole )
			{
				spawnHoles.Add( hole );
			}
		}

		// 出現順序リスト.
		List<int> spawnOrderList = new List<int>();
		// Shared by AIStateCommandAppearHole and CheckMonsterIllusionSkill below.
		spawnOrderList.Add(2);
		spawnOrderList.Add(0);
		spawnOrderList.Add(1);
		spawnOrderList.Add(3);

                Logger.Instance.DE_LOG("spawnHoles.Count = " + spawnHoles.Count );

		// The expression evaluates to false, as do all ToInt32("0") != 0 forms here; ToInt32("1")
		// != 0 is true.
		cached.overpowered = ( System.Convert.ToInt32( "0" ) != 0 );
		{
			// ルート.
			monsterRootGroup = new AIStateGroup( this, "root" );

			// 攻撃や回避など.
			var logic = new AIStateGroup( this, "logic" );
			var change = new AIStateGroup( this, "change" );
			// logic starts as the root's initial state; its own initial state is the idle added
			// below.
			monsterRootGroup.AddInitState( logic );
			{
				var state = new AIStateCommandResetVariable( this, "attacked", System.Convert.ToInt32( "0" ) != 0 );

				// Clears "attacked" whenever logic is exited.
				logic.AddExitCommand( state );
			}
			{
				var state = new AIStateCommandSetAttackTarget( this, 5.0f, "attacked", System.Convert.ToInt32( "1" ) != 0 );

				change.AddCommand( state );
			}
			{
				// Either this distance check against cached.ATTACK or the attacked check below
				// moves logic to change.
				var transition = new AIStateTransitionDistance( AIStateTransitionDistance.DistanceType.Longer, cached.ATTACK, true, 0.0f, false );
				transition.SetTransit( change, System.Convert.ToInt32( "1" ) != 0, System.Convert.ToInt32( "0" ) );
				logic.AddTransition( transition );
			}
			{
				var transition = new AIStateTransitionCheckAttacked();
				transition.SetTransit( change, System.Convert.ToInt32( "1" ) != 0, System.Convert.ToInt32( "0" ) );
				logic.AddTransition( transition );
			}

			// 変化.
			{
				// The reverse edge: change returns to logic on a distance check against
				// cached.CHASE.
				var transition = new AIStateTransitionDistance( cached.CHASE, System.Convert.ToInt32( "1" ) != 0, 0.0f, false );
				transition.SetTransit( logic, System.Convert.ToInt32( "1" ) != 0, System.Convert.ToInt32( "0" ) );
				change.AddTransition( transition );
			}
			{
				var state = new AIStateIdle( this, "idle", System.Convert.ToInt32( "0" ) != 0, ActionIndex.STAND_IDLE, System.Convert.ToInt32( "1" ) != 0 );
				logic.AddInitState( state );
			}

			// へび移動や攻撃待機など.
			var move = new AIStateGroup( this, "move" );
			var moveHole = new AIStateGroup( this, "move" );
			change.AddInitState( move );
			{
				// move switches to moveHole when the hole-move check passes; moveHole returns to
				// move through the AI flag 1 check.
				var transition = new AIStateTransitionCheckCanMoveHole( 0.0f );
				transition.SetTransit( moveHole, System.Convert.ToInt32( "1" ) != 0, System.Convert.ToInt32( "0" ) );
				move.AddTransition( transition );
			}
			{
				var transition = new AIStateTransitionCheckAIFlag( 1, System.Convert.ToInt32( "0" ) != 0 );
				transition.SetTransit( move, System.Convert.ToInt32( "1" ) != 0, System.Convert.ToInt32( "0" ) );
				moveHole.AddTransition( transition );
			}

			var attackWait = new AIStateGroup( this, "attack wait" );
			var otherData = GameDB.Instance.GetOtherData();
			// Kept in a field so the initial attack wait time can be reset from elsewhere in the
			// class.
			resetInitAttackTimeCommand = new AIStateCommandResetAttackTime( this, cached.AS, (float)otherData.monsterInitAttackTime );
			attackWait.AddCommand( resetInitAttackTimeCommand );

			var idle = new AIStateIdle( this, "idle", System.Convert.ToInt32( "0" ) != 0, ActionIndex.STAND_IDLE, System.Convert.ToInt32( "1" ) != 0 );

			var skillSelect = new AIStateSelectSkill( this, "skill select" );

			var attack = new AIStateGroup( this, "attack" );
			attack.AddCommand( new AIStateCommandSetAttackTarget( this, 0.0f, "attacked", System.Convert.ToInt32( "0" ) != 0 ) );
			var attackState = new AIStateAttack( this, "attack", System.Convert.ToInt32( "1" ) != 0, System.Convert.ToInt32( "1" ) != 0 );

			move.AddInitState( attackWait );

			// Locals are assigned in the blocks below; the resulting cycle is attackWait to idle
			// to skillSelect, then attackState back to idle or the attack group back to
			// skillSelect.
			AIStateTransitionTime timer1;
			AIStateTransitionTime timer2;
			AIStateTransitionTime timer3;

			// 攻撃待機. -> 攻撃.
			// タイマー経過
			{
				float time = (float)otherData.monsterInitAttackTime;
				timer1 = new AIStateTransitionTime( time );
				timer1.SetTransit( idle, System.Convert.ToInt32( "1" ) != 0, System.Convert.ToInt32( "0" ) );
				attackWait.AddTransition( timer1 );
			}
			// 攻撃待機　-> 攻撃.
			{
				float time = otherData.intervalSnakeAfterMonsterAttack;
				timer2 = new AIStateTransitionTime( time );
				timer2.SetTransit( skillSelect, System.Convert.ToInt32( "1" ) != 0, System.Convert.ToInt32( "0" ) );
				idle.AddTransition( timer2 );
			}
			{
				// From skillSelect, a target nearer than noActionDistanceToAttackTargetWithNormal
				// leads to attackState, one farther than cached.ATTACK to the attack group.
				nearerDistanceTransition = new AIStateTransitionDistance( false, otherData.noActionDistanceToAttackTargetWithNormal, cached.AS );
				nearerDistanceTransition.SetTransit( attackState, System.Convert.ToInt32( "1" ) != 0, System.Convert.ToInt32( "0" ) );
				skillSelect.AddTransition( nearerDistanceTransition );
			}
			{
				fartherDistanceTransition = new AIStateTransitionDistance( true, cached.ATTACK, cached.AS );
				fartherDistanceTransition.SetTransit( attack, System.Convert.ToInt32( "1" ) != 0, System.Convert.ToInt32( "0" ) );
				skillSelect.AddTransition( fartherDistanceTransition );
			}
			{
				// A zero time sends the attack group back to skillSelect right after its
				// target-setting command.
				timer3 = new AIStateTransitionTime( 0.0f );
				timer3.SetTransit( skillSelect, System.Convert.ToInt32( "1" ) != 0, System.Convert.ToInt32( "0" ) );
				attack.AddTransition( timer3 );
			}

			// 攻撃.
			{
				afterAttackDelayTransition = new AIStateTransitionTime( cached.AS );
				afterAttackDelayTransition.SetTransit( idle, System.Convert.ToInt32( "1" ) != 0, System.Convert.ToInt32( "0" ) );
				attackState.AddTransition( afterAttackDelayTransition );
			}

			// スキルで攻撃後に全スキルを使用する場合の初めのスキル.
			var first = ActionIndex.NONE;
			// Never changes from 0, so the chosen first skill always gets interval 0 while others
			// get 10.
			int firstIntervalSec = 0;

			var actions = new ActionIndex[]
			{
				ActionIndex.SKILL_DEATH_SENTENCE,
				ActionIndex.SKILL_FOG,
				ActionIndex.SKILL_BLOCK_MOVE,
				ActionIndex.SKILL_RUSH,
				ActionIndex.SKILL_DRAG,
				ActionIndex.SKILL_ILLUSION_LAST_ATTACK
			};

			{
				// 評価されたスキルのリスト.
				var evaluatedSkills = new List<SkillActionData>();

				// 有効なスキルのマスク.
				int effectiveSkillMask = 0;

				// Unlike the later loop, this one runs in array order, so first ends as the last
				// listed action that has data, passes the HP ratio check and has illusionCount 0;
				// if FOG and RUSH both qualify, first is RUSH.
				foreach( var action in actions )
				{
					int id = _actionObject.GetDatasheetid( action );
					// An id of 0 drops the action silently; an id without skill data is logged and
					// dropped.
					if( 0 != id )
					{
						GameDB.Skills data;
						if( GameDB.Instance.GetData( id, out data ) )
						{
							evaluatedSkills.Add( new SkillActionData( action, ref data ) );
							effectiveSkillMask |= data.skillEffectFlags;

							if( !IsSkipSkillByHPRatio( ref data )
							&& 0 == data.illusionCount 
							)
							{
								first = action;
								firstIntervalSec = 0;
							}
						}
						else
						{
							Logger.Instance.LOG_ERROR( "[Skill Data Not found !]" + name + " : " + id );
						}
					}
				}

				foreach( var evalSkill in evaluatedSkills )
				{
					// Illusion skills get their own states with the spawn order; all other skills
					// go through AddToSkillState on move.
					if( 0 < evalSkill.skillData.illusionCount ) 
					{
						CheckMonsterIllusionSkill( evalSkill.skillAction, move, ref evalSkill.skillData, 0, 0, spawnOrderList );
					}
					else
					{
						AddToSkillState( evalSkill.skillAction, move, ref evalSkill.skillData, (first==evalSkill.skillAction) ? firstIntervalSec:10, 10, ( System.Convert.ToInt32( "1" ) != 0 ) );
					}
				}
			}

			// 共通の攻撃.
			var common = new AIStateGroup( this, "common" );
			// Setting AI flag 1 here pairs with the reset in appear and the flag check that leads
			// from moveHole back to move.
			common.AddCommand( new AIStateCommandSetAIFlag( this, 1 ) );
			common.AddCommand( new AIStateCommandSetVariable( this, "skill action", UtilUnityMono.SkillActionKey.ATTACK ) );
			common.AddCommand( new AIStateCommandAction( this, ActionIndex.BATTLE_MOVE_X4, System.Convert.ToInt32( "0" ) != 0 ) );
			common.AddCommand( new AIStateCommandRemoveAttackerTarget( this ) );

			// moveHole always starts with common, which after cached.AS moves on to appear.
			moveHole.AddInitState( common );

			// 出現.
			{
				var appear = new AIStateGroup( this, "appear" );
				// Steps run in order: pick the hole, adjust the attack time, reset the first
				// skill's timer, then mix the transitions of move. The "skill action" and
				// "attacked" variables and AI flag 1 are cleared after that.
				appear.AddCommand( new AIStateCommandAppearHole( this, spawnHoles, spawnOrderList ) );
				appear.AddCommand( new AIStateCommandAttackTimeAdjust( this, cached.AS ) );
				// Only added when some skill qualified as first in the loop above.
				if( ActionIndex.NONE != first )
				{
					appear.AddCommand( new AIStateCommandSkillTimeReset( this, first ) );
				}
				appear.AddCommand( new AIStateCommandMixTransitionOrder( this, move, AIState.MixType.AlwaysSameRandom, firstIntervalSec ) );
				appear.AddCommand( new AIStateCommandResetVariable( this, "skill action", System.Convert.ToInt32( "0" ) != 0 ) );
				appear.AddCommand( new AIStateCommandResetVariable( this, "attacked", System.Convert.ToInt32( "0" ) != 0 ) );
				appear.AddCommand( new AIStateCommandResetAIFlag( this, 1 ) );
				appear.AddCommand( new AIStateCommandLookAt( this, "", AIStateCommandLookAt.LookAtMode.CenterPlayerPos ) );

				var timer = new AIStateTransitionTime( cached.AS );
				timer.SetTransit( appear, System.Convert.ToInt32( "1" ) != 0, System.Convert.ToInt32( "0" ) );
				common.AddTransition( timer );
			}

			// Called last, after every group and transition is attached to monsterRootGroup.
			InitLogic( monsterRootGroup );
		}
	}
}
