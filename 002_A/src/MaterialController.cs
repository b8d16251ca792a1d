/*
 * Drives the color and alpha of this object's renderer material. It writes to the "_TintColor"
 * property when the material has one, and to the main color otherwise. Three coroutines animate
 * over time read from MainManager's GetTime: an alpha fade in or out, a blend to a destination
 * color, and an endless blink. Each public starter stops its own running coroutine first, so a
 * repeated call restarts it instead of stacking a second one. PressDown builds on SetDestColor,
 * and m_Alpha is the remembered base alpha that Fade and SetFadeColor reuse.
 */
using UnityEngine;
using System.Collections;

public class MaterialController : MonoBehaviour
{
    // public members

    public Color             destColor = Color.clear;
    public float             duration  = 0.05f;

	// private members

    private bool             m_Pressed;
    private UnityEngine.Color m_PreviousColor;

    private const string     TINT_COLOR = "_TintColor";
    private const string     BLINK_BODY = "BlinkBody";

    /// <summary>
    /// Base alpha that FadeBody scales. Only ChangeAlpha with aRememberAlpha set to true changes
    /// it.
    /// </summary>
    private float            m_Alpha             = 1f;

    /// <summary>
    /// Bundles both values because StartCoroutine called with a method name passes a single
    /// argument.
    /// </summary>
    private struct FadeArgs
    {
        public bool  In;
        public float duration;

        public FadeArgs( bool In, float duration )
        {
            this.In       = In;
            this.duration = duration;
        }
    }

    public void ChangeColor( UnityEngine.Color aColor )
    {
        if ( renderer.material.HasProperty( TINT_COLOR ) )
        {
            renderer.material.SetColor( TINT_COLOR, aColor );
        }
        else
        {
            renderer.material.color = aColor;
        }
    }

    /// <summary>
    /// Gets the current main color.
    /// </summary>
    /// <returns>The current color.</returns>
    public UnityEngine.Color GetCurrentColor()
    {
        if ( renderer.material.HasProperty( TINT_COLOR ) )
        {
            return renderer.material.GetColor( TINT_COLOR );
        }
        else
        {
            return renderer.material.color;
        }
    }

    /// <summary>
    /// Change the alpha level of the color.
    /// </summary>
    /// <param name="newAlpha">New alpha value.</param>
    /// <param name="aRememberAlpha">Whether to remember the new alpha value.</param>
    public void ChangeAlpha( float newAlpha, bool aRememberAlpha = true )
    {
        // FadeBody passes false here so its intermediate values do not overwrite the base alpha it
        // scales from.
        if ( aRememberAlpha )
        {
            m_Alpha = newAlpha;
        }
        if ( renderer.material.HasProperty( TINT_COLOR ) )
        {
            var color = renderer.material.GetColor( TINT_COLOR );
            color.a = newAlpha;
            renderer.material.SetColor( TINT_COLOR, color );
        }
        else
        {
            var color = renderer.material.color;
            color.a = newAlpha;
            renderer.material.color = color;
        }
    }

    public void Fade( bool In, float duration )
    {
        if ( In )
        {
            // A coroutine cannot be started on an inactive object, so fading in activates the
            // object first. Fading out an inactive object is simply ignored.
            gameObject.SetActive(true);
        }
        else
        {
            if ( !gameObject.activeInHierarchy )
            {
                return;
            }
        }

        StopCoroutine( "FadeBody" );
        StartCoroutine( "FadeBody", new FadeArgs( In, duration ) );
    }

    IEnumerator FadeBody( FadeArgs argu )
    {
        var currentTransition = 0f;
        var elapsedTime       = AbstractSingleton<MainManager>.Instance.GetTime();

        while ( true )
        {
            var currentRealtime = AbstractSingleton<MainManager>.Instance.GetTime();
            var deltaTime = currentRealtime - elapsedTime;
            elapsedTime = currentRealtime;

            currentTransition += deltaTime;

            // Progress is clamped to 1, so the loop ends exactly on the final value. Example: with
            // duration 0.5 and 0.25 s elapsed, progress is 0.5. A fade-out then gives 1 - 0.5 =
            // 0.5, and with m_Alpha at 0.8 the applied alpha is 0.4.
            var newAlpha = Mathf.Min( 1f, currentTransition / argu.duration );

            var nextAlpha = argu.In ? newAlpha : 1f - newAlpha;

            ChangeAlpha( m_Alpha * nextAlpha, false );

            if ( newAlpha == 1f )
            {
                break;
            }

            yield return null;
        }

        // After a complete fade-out the object is hidden by deactivating it.
        if ( !argu.In )
        {
            gameObject.SetActive(false);
        }
    }

    // change the painted color
    //
    // color: change to this color
    // duration: duration (seconds)
    public void SetDestColor( UnityEngine.Color color, float duration )
    {
        destColor      = color;
        this.duration  = duration;
        // Cleared here because a zero duration applies the color at once and starts no coroutine
        // that would clear it.
        m_Pressed = false;

        StopCoroutine( "SetDestColorBody" );
        if ( duration == 0f )
        {
            ChangeColor( destColor );
        }
        else
        {
            StartCoroutine( "SetDestColorBody" );
        }
    }

    IEnumerator SetDestColorBody()
    {
        // The start color is read when the blend begins, so a restarted blend continues from
        // whatever partly blended color is showing.
        var originalColor = GetCurrentColor();
        var currentTransition = 0f;
        var elapsedTime   = AbstractSingleton<MainManager>.Instance.GetTime();

        m_Pressed = true;

        while(true)
        {
            var currentRealtime = AbstractSingleton<MainManager>.Instance.GetTime();
            var deltaTime = currentRealtime - elapsedTime;
            elapsedTime = currentRealtime;

            currentTransition += deltaTime;

            // Uses the duration field that SetDestColor assigned just before starting this
            // coroutine.
            var newBlend = Mathf.Min( 1f, currentTransition / duration );

            ChangeColor( Color.Lerp( originalColor, destColor, newBlend ) );

            if(newBlend == 1f)
            {
                break;
            }

            yield return null;
        }

        m_Pressed = false;
    }

    public void Blink( float period, bool aForceStart = true )
    {
        StopCoroutine( BLINK_BODY );
        if ( aForceStart )
        {
            StartCoroutine( BLINK_BODY, period );
        }
    }

    /// <summary>
    /// Moves alpha by 1/period per second between 0 and 1, reversing direction at either end.
    /// Example: with period 2, alpha changes by 0.5 per second, so one full up-and-down cycle takes
    /// 4 seconds. The loop never ends on its own; only Blink stops it.
    /// </summary>
    IEnumerator BlinkBody( float period )
    {
        var alpha      = GetCurrentColor().a;
        var multiplier = 1f / period;

        var elapsedTime = AbstractSingleton<MainManager>.Instance.GetTime();

        while(true)
        {
            var currentRealtime = AbstractSingleton<MainManager>.Instance.GetTime();
            var deltaTime = currentRealtime - elapsedTime;
            elapsedTime = currentRealtime;

            // The clamp lets alpha land exactly on 0 or 1, which is what the reversal checks below
            // test for.
            alpha = Mathf.Max( 0f, Mathf.Min( 1f, alpha + deltaTime * multiplier ) );

            var newColor = GetCurrentColor();
            newColor.a = alpha;
            ChangeColor( newColor );

            if ( multiplier > 0f )
            {
                if ( alpha > 1f || alpha == 1f )
                {
                    multiplier = -multiplier;
                }
            }
            else
            {
                if ( alpha < 0f || alpha == 0f )
                {
                    multiplier = -multiplier;
                }
            }

            // Steps every 0.05 s of WaitForSeconds. The size of each step still comes from the
            // GetTime difference.
            yield return new WaitForSeconds( 0.05f );
        }
    }

    /// <summary>
    /// Puts the object  in a pressed or idle state with the a coloring change
    /// </summary>
    /// <param name="pressed">Set to <c>true</c> to press, <c>false</c> to not press</param>
    /// <param name="pressedColor">Color to use for pressing</param>
    public void PressDown( bool pressed, UnityEngine.Color pressedColor )
    {
        if ( pressed )
        {
            if ( !m_Pressed )
            {
                // Saves the pre-press color only on the first press. Release (pressed false) then
                // blends back to it over 0.1 s.
                m_PreviousColor = GetCurrentColor();
            }
            SetDestColor( pressedColor, 0.05f );
        }
        else
        {
            SetDestColor( m_PreviousColor, 0.1f );
        }
    }

    /// <summary>
    /// Switches the fade of a shader switch (a 1/0 property) on or off.
    /// </summary>
    public void SetFadeEnable( string propertyName, bool enable )
    {
        renderer.material.SetFloat( propertyName, enable ? 1f : 0f );
    }

    /// <summary>
    /// Tints to a colour at a strength (0.5 gives half of it), keeping the remembered alpha.
    /// </summary>
    public void SetFadeColor( UnityEngine.Color aColor, float strength )
    {
        // Example: red at strength 0.5 gives (0.5, 0, 0). Its alpha is then replaced by m_Alpha,
        // so the strength never changes transparency.
        var color = aColor * strength;
        color.a = m_Alpha;
        ChangeColor( color );
    }

    /// <summary>
    /// Sets how far a shader property (the mix of the diffuse) has faded.
    /// </summary>
    public void SetFadeColorAlpha( float alpha, string propertyName )
    {
        renderer.material.SetFloat( propertyName, alpha );
    }
}
