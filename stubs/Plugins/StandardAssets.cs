// Stand-in for Unity's Standard Assets image effect Blur, set on a camera: nothing is drawn, it keeps its size.
using UnityEngine;

public class Blur : MonoBehaviour
{
    public float blurSize = 3f;
}
