/*
 * Holds per-stage settings as inspector fields: camera placement, fog, clear condition, test
 * loadout and level, mob stat offsets, movement ratios and a booth transform. Its only behavior
 * runs once at Start, when fog is applied to the global render settings if enabled.
 */
using UnityEngine;

public class StageInfo : MonoBehaviour {
	public float cameraAngle = 50;
	public float cameraDistance = 6.5f;
	public float cameraHeight = 2.0f;
	public float cameraFOV = 65.0f;
	
	public Color fogColor;
	public bool useFog;
	public bool usePlayerAcc;
	
	public CompleteType clearType = CompleteType.kill;
	
	// 파트너 여러명이 테스트되도록 array 변경.
	public int[] 	testPartners;
	public int		testWEAPONID = 0;
	public int		testWEAPON_PART1ID = 0;
	public int		testWEAPON_PART2ID = 0;
	public int		testWEAPON_PART3ID = 0;
	public int		testSHEILDID = 0;
	public int		testGOGGLESID = 0;
	public int		testBELTID = 0;
	public int		testSHOESID = 0;
	public int		testNECKID = 0;
	public int		testBRACERID = 0;
	public int		testRINGID = 0;
	public int		testSUITID = 0;
	public int		testHELMETID = 0;
	public int[]	testSkillID;
	public int testPlayerLevel = 1;
	public int testPlayerClass = 0;
	public int mobAddDPS = 0;
	public int mobAddHP = 0;
	public int finalHP = 0;
	public int finalATK = 0;
	public int finalDEF = 0;
	public float fogDensity = 0.05f;
	
	public GameObject[] portalsWithEffect;
	public int stageHardLevel = 0;
	
	public float frictionRatio = 1.0f;
	public float accelerationRatio = 1.0f;
	
	public Vector3 boothPos = Vector3.zero;
	public Vector3 boothRot = Vector3.zero;
	
	void Start()
	{
		// When useFog is false RenderSettings is left untouched, so fog comes from the scene or
		// whatever set it earlier.
		if (useFog)
		{
			RenderSettings.fog = true;
			RenderSettings.fogColor = fogColor;
			RenderSettings.fogDensity = fogDensity;
			// Exponential mode reads only fogDensity, 0.05 by default, not linear start and end
			// distances.
			RenderSettings.fogMode = FogMode.Exponential;
		}
	}

	void Update()
	{
	}

	// The kind of the stage's ground (StageType: indoor, outdoor), that picks the footsteps.
	public int stageType = 0;
}
