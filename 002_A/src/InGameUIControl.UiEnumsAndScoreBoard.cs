/*
 * Holds the enums for which GUI to show after a fade and which UI state to set, plus two
 * result-screen coroutines of InGameUIControl. ShowResultSocreBoard hides the _GD board and its
 * "_77" label, adds 0-to-1 alpha tweens to them, counts the label text down from 3 to 0, then
 * calls TouchSkipButton. UpdateResultTime builds six time thresholds from the map's GameDB record.
 * Every 0.1 seconds it passes the play time to SetPlayTime and a star index and gap to
 * SetStarMutation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
 * 인게임 스테이지 UI 컨트롤을 담당하는 브레인 스크립트
 **/
public partial class InGameUIControl : AbstractGlobalInstance<InGameUIControl> {
    /**
     * 페이드인, 페이드아웃 재생 완료 후 어떤 GUI를 표시 할 것인지
     */ 
    public enum MainGUI {
        GAME = 0,
        RESULT,
        LAST,
        // other names the pieces use for the two GUIs above, and the GUIs only they name
        MAIN_HUD = GAME,
        MAIN_RESULT = RESULT,
        /// <summary>
        /// Starts after LAST at 3, so TimerMatch is 4, TutorialCountDownMatch 5 and MAX 6.
        /// </summary>
        POPUP_REVIVAL_CHECK = LAST + 1,
        TimerMatch,
        TutorialCountDownMatch,
        MAX,
    }
    /**
     * UI가 갖게 될 수 있에 스테이트 정의
     */ 
    public enum UI_STATE {
        NONE = 0,
        ALL_UI_HIDE,
        ALL_UI_HIDE_BUT_HP,
        TOUCH_PAD_BLINK_ON,
        TOUCH_PAD_BLINK_OFF,
        SHOW_ATTACK_BTN,
        ATTACK_BTN_BLINK_ON,
        ATTACK_BTN_BLINK_OFF,
        SHOW_SKIP_BTN,
        // states the other pieces name
        IDLE,
        INGAME,
        /// <summary>
        /// Has value 1, the same as ALL_UI_HIDE.
        /// </summary>
        HIDE_ALL = ALL_UI_HIDE,
        STATE_REVIVE,
        // states the intro stages set
        STORY,
        CONTROLLABLE,
    }

        
    /**
     * 게임 결과를 보여주기 위한 스코어보드를 띄워 줍니다
     **/
    IEnumerator ShowResultSocreBoard() {
        GameObject scoreObj = _GD.gameObject;
        // Both start at alpha 0 so the tweens added after the 0.3 second wait fade them in from
        // nothing.
        scoreObj.GetComponent<UISprite>().alpha = 0;		
        UILabel resultTxt = _GD.FindChild("_77").GetComponent<UILabel>();		
        resultTxt.alpha = 0;
        
        yield return new WaitForSeconds(0.3f);
        
        TweenAlpha c01 = InGameResultUIControl.AddAlphaComp(scoreObj, 0, 1, 0.3f, 0);
        TweenAlpha c02 = InGameResultUIControl.AddAlphaComp(resultTxt.gameObject, 0, 1, 0.3f, 0);
        TweenPosition ep = InGameResultUIControl.AddPositionComp(scoreObj,
                                                                 new Vector3(0, 0, 0), 
                                                                 new Vector3(0, 1, 0), 0, 0);
        string formattedScoreText = AbstractSingleton<GameDB>.Instance.GetText((int)MMO_STRING.SCORE_5);
        int displayCoin = 3;
        // The label shows 3, 2 and 1 for 0.05 seconds each.
        while (displayCoin > 0) {
            resultTxt.text = string.Format(formattedScoreText, displayCoin);
            float delay;
            if (displayCoin == 0) {
                delay = 0;
            }
            else {
                delay = 0.05f;                
            }
            yield return new WaitForSeconds(delay);
            displayCoin--;
        }
        // The loop stops before 0, so the final 0 is written here.
        resultTxt.text = string.Format(formattedScoreText, 0);
                
        TouchSkipButton(null);
    }

    /**
     * 사용자의 플레이 타임에 따라서 점수 에니메이션을 변경해 준다
     */ 
    IEnumerator UpdateResultTime() {
        bool canShowPreview = _rightResultGui.CanShowStarPreivew();
        float delayTime = 0.1f;  
        float playTime = _rightResultGui.GetPlayTime();
        GameDB.Maps mapData;        
        bool success = AbstractSingleton<GameDB>.Instance.GetData(_rightResultGui.mapID, out mapData);        
        
        int[] scoreDescArray = new int[6];
        for (int i = 0; i < scoreDescArray.Length; i++) {
            // Gives the distance from index 2: 2, 1, 0, 1, 2, 3.
            int idealizedRel = Mathf.Abs(i - 2);
            // With ClearTime 60, BestScore 30 and RatioScore 50, the integer math gives 70, 60,
            // 50, 60, 70, 80.
            scoreDescArray[i] = mapData.ClearTime - (mapData.BestScore / 3) + mapData.RatioScore / 5 * idealizedRel;
        }
        // Never ends by itself, so the coroutine must be stopped from outside.
        while (true) {
            int currentPlayTime = _rightResultGui.GetPlayTime();
            this.SetPlayTime(currentPlayTime);
            if (canShowPreview == true) {            
                int currentStars = _rightResultGui.GetScoreStar();
                int targetScoreIndex = 0;
                float target = 0;
                int i;
                // Later matches overwrite earlier ones, so the lowest matching index wins. With
                // the thresholds above and play time 58, the result is index 2 and (60 - 58) / 3.0
                // ≈ 0.67. If nothing matches, the index and target stay 0.
                for (i = scoreDescArray.Length - 1; i >= 0; i--) {
                    if (scoreDescArray[i] - 5 <= currentPlayTime) {
                        target = (scoreDescArray[i] - currentPlayTime) / 3.0f;
                        targetScoreIndex = i + 1;                    
                    }
                }
                this.SetStarMutation(currentStars, targetScoreIndex, target);
            }

            yield return new WaitForSeconds(delayTime);
        }
    }    
}
