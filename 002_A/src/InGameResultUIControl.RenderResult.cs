/*
 * Drives the result screen's star reveal. RenderResultUI stores the incoming string and star timer
 * texts, starts DEMO when firstAnalyze is true, and always starts DEMO2. DEMO plays a one-line
 * talk and, once it completes, asks reticleControl to retry on the next update frame. DEMO2 shows
 * nGetStar stars one at a time and then writes timer texts into the remaining slots. Both are
 * started as coroutines in the same call, so they run side by side rather than one after the
 * other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class InGameResultUIControl : MonoBehaviour
{
    private enum ResultState
    {
        START = 0,
        DOCTOR,
        PARTNER,
        SKILL_LEARNED,
        REWARD,
        RESULT
    }
    ResultState currentState;
    int nGetStar = 0;

    string strNextOrResult;
    public bool isAwake = false;

    int numWinsSinceAwake = 1;
	void Start(){
		
	}
    public void RenderResultUI(string nextOrResult,int nWildLeft,ref string[] star_timers,int nTurn,bool[] wins,bool[] alives,int totalDamage,bool firstAnalyze,bool cleared,int nPlayerMAX,bool Rated,DataManager.N_CHARACTER_KIND characterKind,long itemUseTime){
		if (firstAnalyze == true) {
			StartCoroutine (DEMO ());
		}
        strNextOrResult = nextOrResult;
        starTimers = star_timers;

        StartCoroutine(DEMO2());
    }
    public void SkillLearn(string[] skilltext){


    }
    private IEnumerator DEMO(){
		var talkSystem = GetComponent<TalkSystem> ();

		if (talkSystem == null) {

			talkSystem = gameObject.AddComponent<TalkSystem> ();
		}

		var talk = new TalkSystem.TalkData ("バトル終了！",null,null,null);
		talkSystem.StartTalk(talk);

		// Polls every 0.05 s until the talk reports completion, so the reticle retry happens only
		// after the line has finished.
		while(talk.completed == false) {

			yield return new WaitForSeconds (0.05f);
		}

		if(reticleControl != null)reticleControl.RetryNextUpdateFrame();

	}
    IEnumerator DEMO2(){
        AbstractSingleton<Logger>.Instance.DE_LOG("Render " + nGetStar);
        // The star count is read once at the start; e.g. with STAR_MAX 3 and nGetStar 1, star_0
        // animates while text_star_1 and text_star_2 get starTimers[1] and starTimers[2].
        int i0 = nGetStar;

        var stars = new UnityEngine.GameObject[CONSTANTS.STAR_MAX];
        var starRates = new UILabel[CONSTANTS.STAR_MAX];
        // Every star is hidden and every label cleared first, so a previous render leaves nothing
        // visible.
        for (int i = 0; i < CONSTANTS.STAR_MAX;++i) {
            stars[i] = cachedTransform.FindChild("star_" + i).gameObject;
            starRates[i] = cachedTransform.FindChild("text_star_" + i).GetComponent<UILabel>();
            starRates[i].text = string.Empty;
            stars[i].SetActive(false);
        }

        bool isAwake = true;
        var afterScale = new Vector3(1.2f, 1.2f, 1.2f);
        var beforeScale = new Vector3(5.0f, 5.0f, 5.0f);
        for (int i = 0; i < i0 && i < CONSTANTS.STAR_MAX;++i) {
            // The first star waits 1 s and each later one 0.5 s, because the local flag is cleared
            // after the first pass.
            yield return new WaitForSeconds(isAwake ? 1f : 0.5f);
            stars[i].SetActive(true);
            var afterImage = stars[i].GetComponent<UI_ScalingAfterImage>();
            if (afterImage == null)
            {
                afterImage = stars[i].AddComponent<UI_ScalingAfterImage>();
            }
            afterImage.SetScaling(afterScale,beforeScale,0,0.1f,0.25f,null);
            AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_POP, 0, 1);
            isAwake = false;
        }
        // Only the slots past the earned stars show timer text; starTimers needs at least STAR_MAX
        // entries.
        if (i0 < CONSTANTS.STAR_MAX)
        {
            for (int i = i0; i < CONSTANTS.STAR_MAX; ++i)
            {
                starRates[i].text = starTimers[i];
            }
        }
    }
}
