/*
 * Plays the open and appear clips of a goods box on its Animation component, choosing between
 * looping and playing once.
 */
using UnityEngine;

public class GachaBoxObject : MonoBehaviour {

    ///////////////////////////////////////////////////////////////////////////
    // methods
    ///////////////////////////////////////////////////////////////////////////
    private void PlayAnimation(string anim, bool looping)
    {
        // A missing clip is logged rather than played.
        AnimationState animState = this.animation[anim];
        if (animState != null)
        {
            animState.wrapMode = (looping) ? WrapMode.Loop : WrapMode.Once;
            // Rewinding to zero makes a replay of the same clip start from its beginning.
            animState.time = 0;
            this.animation.Play(anim);
        }
        else
        {
            Logger.Instance.DE_LOG("animState is null " + gameObject.name + "-" + anim);
        }
    }

    public void PlayAppear()
    {
        PlayAnimation(CONSTANTS.ANIMATION_GOODS_REVIVE, false);
    }

    public void PlayWaitForOpen()
    {
        // The waiting animation loops until another clip is played.
        PlayAnimation(CONSTANTS.ANIMATION_GOODS_MOVE, true);
    }

    public void PlayOpened()
    {
        PlayAnimation(CONSTANTS.ANIMATION_GOODS_OPEN, false);
    }

}
