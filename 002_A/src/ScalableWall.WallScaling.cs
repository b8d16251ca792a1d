using UnityEngine;

public partial class ScalableWall
{
    /// <summary>
    /// The axis along which a wall panel is stretched: its longest one.
    /// </summary>
    enum EXTEND_AXIS
    {
        X = 0,
        Y = 1,
        Z = 2,
    }

    /// <summary>
    /// Stretches each wall panel along its extend axis so that its length is the distance between
    /// its two pillars times its length ratio. _wallLength holds the half extents Start measured.
    /// </summary>
    void ScaleWalls()
    {
        for (int i = 0; i < wall.Length; i += 1)
        {
            int axis = _extendAxis[i];
            float length = _wallLength[i][axis] * 2f;
            float span = Vector3.Distance(startPillar[i].position, endPillar[i].position) * wallLengthRatio[i];

            Vector3 scale = wall[i].localScale;
            scale[axis] = scale[axis] * span / length;
            wall[i].localScale = scale;
        }
    }

    /// <summary>
    /// Plays the closing animation of a group of pillars.
    /// </summary>
    void CloseAnimation(GameObject pillars)
    {
        Animation animation = pillars.GetComponent<Animation>();
        if (animation != null)
        {
            animation.Play();
        }
    }
}
