/*
 * Path sample of position, up direction and time; constructors leave upDir zero.
 */
using UnityEngine;

namespace A {
internal sealed class PathPoint {
  public Vector3 point;
  public Vector3 upDir;
  public float time;
  public PathPoint () {
  }
  public PathPoint (Vector3 position, float pointTime) {
    point = position;
    time = pointTime;
  }
}
}
