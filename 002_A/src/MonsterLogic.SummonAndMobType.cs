/*
 * Extends the monster logic with mob categories, summoning, and the timing of player-state checks.
 * AddSummonNPC clones this monster's data at its summon positions and initializes each clone. Init
 * destroys key monsters that have no summon points. GetTargetDistance throttles a distance check
 * to a player into a state of 1, 2 or 3. PlayerStateChangeTest then uses that state as a wait in
 * seconds before reporting a change.
 */
using UnityEngine;


public partial class MonsterLogic : AbstractLogic
{
	public enum MobType
	{
		ALL			= 0,
		NORMAL,
		KEY,
		BOMB,
		// the types of MonsterLogic.cs
		TREASURE,
		EVENT,

		// names the callers use
		NONE,
		/// <summary>
		/// None and Null share NONE's value, so Good takes the next number after NONE.
		/// </summary>
		None		= NONE,
		Null		= NONE,
		Good,
		Bad,
		Guardian,
		PASSTHROUGH_BOX,
}

	private enum STURN_REASON
	{
		SELECT_TARGET = 1,
	}

	private sealed class SkillActionData
	{
		public ActionIndex skillAction;
		public GameDB.Skills skillData;

		public SkillActionData( ActionIndex action, ref GameDB.Skills data )
		{
			skillAction = action;
			skillData = data;
		}
	}

	public void AddSummonNPC( int count )
	{
		if(  mSummonPositions == null )
		{
			AbstractSingleton< Logger >.Instance.LOG_ERROR( "Not Found Summon Position : " + name );
			return;
		}

		Init();

		// Positions closer than 2 units to this monster are skipped. Each clone lowers count and
		// the loop stops when count reaches zero; a count that starts at zero or below never
		// reaches zero, so every far enough position gets a clone.
		foreach( GameObject go in mSummonPositions )
		{
			float distance = Vector3.Distance( go.transform.position, transform.position );
			if( distance < 2 ) continue;
			int newID = stageObject.GetNewNetworkID();
			GameObject parent = null;
			if( transform.parent != null )
				parent = transform.parent.gameObject;

			GameObject cloned = MainManager.AddSummonPCToStage( ref mobData, newID, parent, mGroupIndex != 0 );
			cloned.transform.position = go.transform.position;
			cloned.transform.rotation = go.transform.rotation;

			MonsterLogic monster = cloned.GetComponent< MonsterLogic >();
			monster.InitForNetworkAtRunTime( mMobData.index, false );
			monster.InitAppearance( mMobData.index, AbstractLogic.ApperaType.Normal, (ActionIndex)mCreatedActionIndex );
			CopyObjectData( monster );
			monster.Init();

			Parameter parameter = monster.GetComponent< Parameter >();
			parameter.SetMaxHP( gameOption.GetHPRate() );

			--count;
			AbstractLogic target = GetFirstTarget();
			if( target != null 
			    && boss != null )
			{
				boss.AddAggroPoint( target.transform.position, false );
			}

			if( count == 0 ) break;
		}

		if( mSummonPoints != null )
		{
			AbstractSingleton< Logger >.Instance.DE_LOG( "Summon Monster : " + name + " Count : " + mSummonPoints.Count );
		}
		else
		{
			AbstractSingleton< Logger >.Instance.LOG_ERROR( "Not Found Summon Point : " + name );
		}
	}

	public override void Init (NUID nuID)
	{
		base.Init (nuID);
		InitAI ();
		// Without braces the inner check applies only to key monsters; a key monster with no
		// summon points is removed.
		if( IsKeyMonster() )
		if( mSummonPoints == null || mSummonPoints.Count == 0 )
		{
			AbstractSingleton< Logger >.Instance.DE_LOG( "Not Found Summon Position " + name );
			DestroyMon( 0 );
		}
	}

	//소환 몬스터가 최초 보는 타겟을 탐색하여 넘김
	protected override void FindSummonMonsterAggroTarget( AbstractLogic target )
	{
		// A found aggro target replaces the passed one; otherwise the caller's target goes to the
		// base.
		NetworkObject Target = AIStateFindEnemyForPlayer.GetFirstAggroTarget( this, AIStateFindEnemyForPlayer.AggroCopyType.COPY_ATTACKER );
		if( Target != null )
			target = Target.GetLogic();
		
		base.FindSummonMonsterAggroTarget(target);
	}

	float GetTargetDistance()
	{
		float curTime = AbstractSingleton< MainManager >.Instance.GetTime();
		// Recomputed at most every half second, and only while a local player exists; otherwise
		// the last state is returned unchanged.
		if( curTime - mSearchTargetUpdateTime > 0.5f )
		{
			if( stageObject.GetMyPlayer() != null )
			{
				const float StateWait = 10.0f;
				mSearchTargetUpdateTime = curTime;
				
				Vector3 dir = Vector3.zero;

				if( AbstractSingleton< MainManager >.Instance.stageType == CONSTANTS.STAGE_TYPE_STORY )
				{
					dir = stageObject.GetMyPlayer().transform.position;
				}
				else
				{
					NetworkObject findTarget = Network.Instance.IsIn( transform.position, StateWait, ComponentType.Player );

					if (findTarget != null)
					{
						dir = findTarget.GetTransform().position;
					}
					else
					{
						mPlayerState = 3;
						return mPlayerState;
					}
				}

				float nDistance = Vector3.SqrMagnitude( dir - transform.position );

				// Compared as squared distances: a player 5 units away gives 25, which is not
				// under 9 but is under 100, so the state is 2.
				if( nDistance < 3.0f * 3.0f ) { mPlayerState = 1; }
				else if( nDistance < StateWait * StateWait ) { mPlayerState = 2; }
				else { mPlayerState = 3; }
			}
		}

		return mPlayerState;
	}

	protected override bool PlayerStateChangeTest()
	{
		// The state doubles as seconds: state 1 reports a change after more than 1 second since
		// the last one, state 3 after more than 3.
		float maxNoTargetTime = GetTargetDistance();

		float gameTime = AbstractSingleton< MainManager >.Instance.GetTime();
		if( gameTime - mPlayerStateTime > maxNoTargetTime )
		{
			mPlayerStateTime = gameTime;
			return true;
		}

		return false;
	}
}
