using UnityEngine;

/// <summary>  
/// @brief 화면 사이즈를 의도된 화면 비율에 맞게 자동 변경시키는 컴포넌트.
///        네비게이션 바나 상태바가 화면을 너무 작게 하는 문제를 해결한다.
///        양쪽 고정, 세로 가변 방식으로 사이즈를 변경시킨다.
/// </summary>
public class ScreenRes : MonoBehaviour {

    /// <summary>  
    /// 의도된 가로 사이즈
    /// </summary>
    float fExpectWidth = 320.0f;
    /// <summary>  
    /// 의도된 세로 사이즈
    /// </summary>
    float fExpectHeight = 480.0f;

	// Use this for initialization
	void Start () {
        // 1. 화면 가로셋팅 비율
        float ratio = fExpectWidth / fExpectHeight;
        // 2. 조정된 높이
        int height = Mathf.FloorToInt((float)Screen.width / fExpectWidth * fExpectHeight);
        // 3. 공식 api에 맞는 방식으로 화면 해상도 변경
        Screen.SetResolution(Screen.width, height, true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
