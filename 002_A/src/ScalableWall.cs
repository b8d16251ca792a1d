/*
 * Sets up a breakable electric barrier made of pillar pairs and wall pieces, and opens it when it
 * dies. Start measures each wall piece, records its size and longest axis, calls ScaleWalls and
 * starts a looping electric sound. SetHP hides the walls as soon as a living barrier's HP is set
 * to zero. The AfterDeath coroutine then animates the pillars, plays the opening sound, hides the
 * walls again after one second and disables the navigation obstacle.
 */
using System.Collections;
using UnityEngine;

public partial class ScalableWall : BarricadeWithKey
{
    #region Eidtor Setting Variables

    public Transform[] startPillar;
    public Transform[] endPillar;

    public Transform[] wall;
    public float[] wallLengthRatio;
    #endregion

    #region Internal Variables

    private Vector3[] _wallLength;
    private int[] _extendAxis;
    private AudioSource _elePlayer;

    #endregion

    #region MonoBehaviour Implementation
    void Start()
    {
        // All four arrays are indexed together per wall piece; a length mismatch is only logged,
        // and setup still continues.
        if (startPillar.Length != endPillar.Length || startPillar.Length != wall.Length || startPillar.Length != wallLengthRatio.Length)
        {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("ScalableWall suppose to have the same array length " + name);
        }

        if (wall.Length > 0)
        {
            //store the size of wall, extend the wall with the longest length here
            _wallLength = new Vector3[wall.Length];
            _extendAxis = new int[wall.Length];

            for (int i = 0; i < wall.Length; i += 1)
            {
                Vector3 centerPoint;
                Vector3 maxPoint;
                MovableObject.GetMinAndMaxPoint(wall[i].gameObject, out centerPoint, out maxPoint);

                // Per-axis difference between the two points returned for the wall piece.
                Vector3 renderSize = maxPoint - centerPoint;

                float longestSize = Mathf.Max(renderSize.x, Mathf.Max(renderSize.y, renderSize.z));
                _wallLength [i] = renderSize;

                // Ties go to X first, then Y: a size of (2, 5, 1) picks Y, and (3, 3, 1) picks X.
                if (longestSize == renderSize.x)
                {
                    _extendAxis[i] = (int)EXTEND_AXIS.X;
                }
                else if (longestSize == renderSize.y)
                {
                    _extendAxis[i] = (int)EXTEND_AXIS.Y;
                }    
                else
                {
                    _extendAxis[i] = (int)EXTEND_AXIS.Z;
                }
            }
            ScaleWalls();
        }

        // Passing _elePlayer by ref lets the sound helper store the source it creates here, and
        // SetHP and AfterDeath use that source later.
        AbstractSingleton<Sound>.Instance.AddAudioAndPlayLoop(gameObject, ref _elePlayer, CONSTANTS.SOUND_ELECT_DOOR_LOOP);
    }

    protected override void Update()
    {
        base.Update();
    }
    #endregion

    public override void SetHP(int hp, bool share = true)
    {
        if (IsAlive())
        {
            // Checked before base.SetHP runs, so this only happens when a still-living barrier
            // drops to zero HP.
            if (hp == 0)
            {
                if (wall != null)
                {
                    foreach (Transform m in wall)
                    {
                        m.gameObject.SetActive(false);
                    }
                }
                if (_elePlayer != null)
                {
                    // The loop is replayed only while the town hall music is the main track.
                    if (AbstractSingleton<Sound>.Instance.GetCurrentMainMusicNameID() == CONSTANTS.BGM_TOWN_HALL)
                    {
                        _elePlayer.Play();   
                    }
                }
            }
        }
        base.SetHP(hp, share);
    }

    //override it to animate the door
    protected override IEnumerator AfterDeath()
    {
        if (this.startPillar != null)
        {

            if (this.startPillar.Length > 0)
            {
                // Only the parent of the first pillar in each array is animated.
                CloseAnimation(this.startPillar [0].parent.gameObject);
            }
        }

        if (this.endPillar != null && this.endPillar.Length > 0)
        {
            CloseAnimation(this.endPillar [0].parent.gameObject);
        }

        if (_elePlayer != null)
        {
            _elePlayer.Stop();
        }
        AbstractSingleton<Sound>.Instance.PlayEffectSound(this.gameObject, CONSTANTS.SOUND_ELECT_DOOR_OPEN, 1.0f);
        // The walls stay visible for one second while the opening sound plays and the pillars
        // animate.
        yield return new WaitForSeconds(1.0f);

        //to make a side door become fall
        if (this.wall != null)
        {

            foreach (Transform m in this.wall)
            {
                m.gameObject.SetActive(false);
            }
        }

        NavMeshObstacle _navObstacle = GetComponent <NavMeshObstacle>();
        // Disabling the obstacle lets navigation agents path through the opened barrier.
        if (_navObstacle)
        {
            _navObstacle.enabled = false;
        }

        if (this.completedBGM)
        {
            AbstractSingleton<Sound>.Instance.PlayBGM(this.completedBGM, 1f, true);

        }
    }
}
