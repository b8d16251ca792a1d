using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the missions of a stage (the base of StageObject) or of a jail or dungeon wave (a component
/// of its own). Each mission counts down a value that its owner pushes with UpdateMission; a time
/// mission counts down its seconds every CHECK_MISSION_PERIOD once StartMission ran. The object of
/// the manager hears "MissionValueChanged" (the MissionResult) and "MissionFinished" (win).
/// </summary>
public class MissionManager : MonoBehaviour
{
	public enum FinishReason
	{
		NONE,
		PLAYER_DEATH,
		by_die_partner,
		TIME_OVER,
		QUIT_STAGE,
	}

	public class MissionResult
	{
		public GameDB.Maps_Mission missionData;
		// The partner that an escort mission keeps alive.
		public GameObject missionPartner;
		public int displayIndex;
		public int maxScore;

		MissionManager manager;
		// What is left to do (monsters to kill, items to get; -1 until the owner counted it), or the
		// seconds a time mission has run.
		int currentScore = -1;

		public MissionResult(GameDB.Maps_Mission data)
		{
			missionData = data;
			// A time mission starts at no time spent; the others wait for their first count.
			if (IsTimeMission())
				currentScore = 0;
		}

		public void Init(MissionManager mgr, int count, int max)
		{
			manager = mgr;
			currentScore = count;
			maxScore = max;
		}

		public int GetCurrentScore()
		{
			return currentScore;
		}

		public void SetCurrentScore(int score)
		{
			if (currentScore == score)
				return;

			currentScore = score;
			if (manager != null)
				manager.SendMessage("MissionValueChanged", this, SendMessageOptions.DontRequireReceiver);
		}

		public bool IsTimeMission()
		{
			return missionData.missionType == CompleteType.TIME_LIMIT
				|| missionData.missionType == CompleteType.TIME_OVER
				|| missionData.missionType == CompleteType.TOWN_JAIL_USE;
		}

		/// <summary>
		/// A time mission holds while its time (M_FirstTime, none when 0) is not used up; any other is
		/// done once nothing is left to do.
		/// </summary>
		public bool IsCleared()
		{
			if (IsTimeMission())
				return !IsFailed();
			return currentScore == 0;
		}

		public bool IsFailed()
		{
			return IsTimeMission() && missionData.M_FirstTime > 0 && currentScore >= missionData.M_FirstTime;
		}
	}

	public float CHECK_MISSION_PERIOD = 1f;
	public List<MissionResult> m_listProceedingMission = new List<MissionResult>();
	public bool isCleared = false;
	public bool isFinished = false;
	public FinishReason reason = FinishReason.NONE;

	bool missionStarted = false;
	float nextCheckTime = 0f;

	public void AddMission(MissionResult mission)
	{
		mission.Init(this, mission.GetCurrentScore(), mission.maxScore);
		mission.displayIndex = m_listProceedingMission.Count;
		m_listProceedingMission.Add(mission);
	}

	public void StartMission()
	{
		missionStarted = true;
		isCleared = false;
		isFinished = false;
		reason = FinishReason.NONE;
		nextCheckTime = Time.time + CHECK_MISSION_PERIOD;
	}

	/// <summary>
	/// Sets what is left to do of every mission of that type, then checks whether all are done.
	/// </summary>
	public void UpdateMission(CompleteType type, int count)
	{
		foreach (var mission in m_listProceedingMission)
		{
			if (mission.missionData.missionType == type)
				mission.SetCurrentScore(count);
		}
		CheckMission();
	}

	void CheckMission()
	{
		if (isFinished || m_listProceedingMission.Count == 0)
			return;

		bool cleared = true;
		foreach (var mission in m_listProceedingMission)
		{
			if (mission.IsFailed())
			{
				FinishMission(false, FinishReason.TIME_OVER, mission);
				return;
			}
			if (!mission.IsTimeMission() && !mission.IsCleared())
				cleared = false;
		}

		isCleared = cleared;
		if (isCleared && missionStarted)
			FinishMission(true, FinishReason.NONE, null);
	}

	/// <summary>
	/// Ends the missions once: the object hears "MissionFinished" with win.
	/// </summary>
	public void FinishMission(bool win, FinishReason finishReason, object sender)
	{
		if (isFinished)
			return;

		isFinished = true;
		missionStarted = false;
		reason = finishReason;
		SendMessage("MissionFinished", win, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The mission loop: time missions add a period's seconds at each check.
	/// </summary>
	protected virtual void Update()
	{
		if (!missionStarted || isFinished || Time.time < nextCheckTime)
			return;

		nextCheckTime = Time.time + CHECK_MISSION_PERIOD;
		foreach (var mission in m_listProceedingMission)
		{
			if (mission.IsTimeMission())
				mission.SetCurrentScore(mission.GetCurrentScore() + Mathf.Max(1, (int)CHECK_MISSION_PERIOD));
		}
		CheckMission();
	}
}
