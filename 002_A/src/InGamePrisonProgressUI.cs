/*
 * Shows progress as a row of blocks rather than a fill, recording each block's starting position
 * in Awake so that SetValue can later put shown blocks back there and move the rest to a hiding
 * position.
 */
using UnityEngine;

public class InGamePrisonProgressUI : InGameHPBar {
  public GameObject[] progressBlock;
  public Vector3[] progressBlockInitPos;

  void Awake() {
    if (progressBlock.Length > 0) {
      progressBlockInitPos = new Vector3[progressBlock.Length];
      for (int i = 0; i < progressBlock.Length; i += 1) {
        progressBlockInitPos [i] = progressBlock [i].transform.localPosition;
      }
    }
  }

  public override void SetValue(float ratio) {
    ratio = Mathf.Min (Mathf.Max (ratio, 0.0f), 1.0f);

    // With 5 blocks and a ratio of 0.5, 2.5 floors to 2, so blocks 0 and 1 show; only a ratio of 1
    // shows every block.
    int showBlockNum = Mathf.FloorToInt (progressBlock.Length * ratio);
    
    for (int i = 0; i < progressBlock.Length; i += 1) {
      if (i < showBlockNum) {
        progressBlock [i].transform.localPosition = progressBlockInitPos [i];
      } else {
        progressBlock [i].transform.localPosition = InGameUIControl.UI_HIDE_POS;
      }
    }
  }
}
