using UnityEngine;
using System.Collections.Generic;


public partial class AbstractLogic : MonoBehaviour
{
	protected virtual bool isHost()
	{
		return true;
	}

	public void callLoop4HostAndSelf() 
	{
		if(Logger.ENABLE_LOG)
			Logger.Instance.DE_LOG("AbstractLogic[callLoop4HostAndSelf] " + this.name + " state:" + state);

		// Nothing runs until the logic is Ready, including the stuck check and the AI.
		if(checkLogicState(LogicState.Ready) == false)
			return;

		if(movableObject != null) {
			movableObject.CheckStuck();
		}
		if(isHost() == true)
		{
			bool b = runAI(true, null);
		}
	}

	public void CreateSelectEffect(AbstractLogic target)
	{
		Transform transform = target.getTransform();
		
		// 스케일에 따라 이펙트 크기 변경
		float scale = (transform.localScale.x + transform.localScale.z) / 2.0f;
		Vector3 effectScale = new Vector3(scale, scale, scale);
		
		// 위치
		Vector3 position = transform.position;
		// Lifts the marker 0.1 above the target's pivot.
		position.y += 0.1f;
		
		// 이펙트
		if(this.selectEffect == null) {

			SceneResources sceneResources = MainManager.Instance.sceneResources;
			if(sceneResources != null) {

				selectEffect = GameObject.Instantiate(sceneResources.effectSelect, position, Quaternion.identity) as GameObject;
			}
		} else {
			this.selectEffect.SetActive(true);
		}
		
		// 타겟 따라다니면서 회전하도록
		if(this.selectEffect) {
			
			float radius = 1.0f;
			Collider targetCollider = target.collider;
			if(targetCollider) {
				// Averages the horizontal bound extents, e.g. extents 0.6 and 1.0 give a radius of
				// 0.8, which is then raised to 1.
				radius = (targetCollider.bounds.extents.x + targetCollider.bounds.extents.z) * 0.5f;	// 캐릭터들의 radius
			}

			radius = Mathf.Max(1.0f, radius);
			
			Transform effectTransform = this.selectEffect.transform;
			effectTransform.position = position;											// 이펙트 최초 위치 지정
			// The y scale is kept at 0.3 of the radius so the marker stays flat, e.g. radius 2
			// gives a scale of (2, 0.6, 2).
			effectTransform.localScale = new Vector3(1f, 0.3f, 1f) * radius;				// 캐릭터 반지름에 맞게 이펙트 크기 지정
			
			EffectMove effectMove = this.selectEffect.GetComponent<EffectMove>();
			if(effectMove == null) {
				effectMove = this.selectEffect.AddComponent<EffectMove>();
			}
			
			if(effectMove) {
				effectMove.SetTarget(transform, true, true);
			}
		}		
	}
	
	public void RemoveSelect() {
		
		if(selectEffect) {
			selectEffect.SetActive(false);
		}
	}

	public void setAttackDistance(float _attackDistance) {
		currentAttackDistance = _attackDistance;
	}

	// ActionObject와 연동해서 Skill의.AR을 가져온다. Skill이 없으면 AbstractLogic.Parameter의 AR을 가져온다.
	public void setAttackDistance(ActionIndex _actionIndex = ActionIndex.LAST) {
		// Starts from the parameter AR plus a 0.25 offset; when a skill is found below, its AR
		// replaces this value outright, with no offset added.
		float _attackDistance = parameter.AR + 0.25f; 	// range of atk. tweak : offset
		
		if(_actionIndex == ActionIndex.LAST) {
			if(actionQueue.Count > 0) {
				// Peek leaves the queued command in place, so the range is taken from the next
				// action without consuming it.
				_actionIndex = actionQueue.Peek();		// 다음 명령 가져오기.
			}
		}
		
		if(actionObject != null && _actionIndex != ActionIndex.LAST) {

			// Skill's AR
			int _sID = actionObject.getSkillID(_actionIndex);
			GameDB.Skills _skill;
			if(findSkillById(_sID, out _skill)) {
			
				// Applies the final skill property before AR is read, so the range reflects the
				// adjusted skill rather than the raw database row.
				getFinalSkillProperty(_actionIndex, ref _skill);
				_attackDistance = _skill.AR;
			}
		}
		
		setAttackDistance(_attackDistance);
	}

	public virtual float getAttckDistance() {
		return currentAttackDistance;
	}

	// runAI: target ~ attack action 쪽의 내부적인 동작. 
	// 타겟이 공격 범위 밖이면 WALK를 반환하고, getTargetList가 null이면 타겟을 담은 리스트를 넘겨준다.
	protected virtual ActionIndex getCurrentActionOnTarget(ref List<AbstractLogic> getTargetList) {

		if(attackTarget) {
			if(checkOutOfAttackRange(attackTarget)) {
				
				// 캐싱할 때 사용할 콜 리스트가 없다면 만들어서 넙겨준다.
				if(getTargetList == null) {
					// The cached list is reused across calls and cleared each time, so a list
					// handed out earlier changes on the next out-of-range call.
					if(cachedTargetList == null)
						cachedTargetList = new List<AbstractLogic>();
					else
						cachedTargetList.Clear();
					
					cachedTargetList.Add(attackTarget);
					
					getTargetList = cachedTargetList;
				}
				
				// 가까이 가자			
				return ActionIndex.WALK;
			}
		}
		
		// When the target is in range or absent, the list is cleared to null and LAST means no
		// movement is needed.
		getTargetList = null;
		return ActionIndex.LAST;
	}

	// ActionIndex에 등록된 쿨타임 시각을 반환한다. 없으면 0.
	public float getCoolTime(ActionIndex actionIndex)
	{
		if(actionCooldowns != null) {

			float time = 0f;
			if(actionCooldowns.TryGetValue(actionIndex, out time)) {
				// 쿨 돌고 있음.
				return time;
			}
		}

		return 0f;
	}
	
	// ActionIndex의 쿨타임을 등록.
	// isRun:true일 때는 ACTION_01에도 같은 값을 기록.
	// runAtSkill:true일 때는 시각 대신 0을 기록한다.
	public void registerCoolTime(ActionIndex actionIndex, bool isRun = true, bool runAtSkill = false) {

		if(ActionObject.isAction(actionIndex) == false)
			return;
		
		// 쿨타임에 등록
		if(actionCooldowns == null)
			actionCooldowns = new Dictionary<ActionIndex, float>();
		
		// A stored 0 makes getCoolTime return the same value as an action that was never
		// registered.
		actionCooldowns[actionIndex] = runAtSkill ? 0f : MainManager.Instance.GetTime();
		
		if(isRun) {
			// With isRun set, ACTION_01 receives the same stamp, so one action also starts
			// ACTION_01's cooldown.
			actionCooldowns[ActionIndex.ACTION_01] = runAtSkill ? 0f : MainManager.Instance.GetTime();
		}
	}

	protected virtual void DoSkill(ActionIndex attackAction, List<AbstractLogic> targets, bool runCoolTime = false) {
		
		// Only the host records cooldowns here, except when stageType is 0, where every client
		// records them.
		if(Network.Instance.isHost == false && MainManager.Instance.stageType != 0)
			return;

		registerCoolTime(attackAction, true, false);
	}
}
