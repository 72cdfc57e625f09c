/*
 * Plays one stage-result star's appearance as a chain of iTween steps. Play activates the object
 * and runs step "0", which removes leftover tweens, hides the stars and waits m_StarDelay through
 * a zero-length value tween whose completion calls step "1". Step "1" shrinks the normal star from
 * 10 times size to 1 over 0.75 s while fading it in, then calls step "2". Step "2" swaps in the
 * lit star, raises the pitch shared through the result window, plays the star sound, spawns the
 * burst effect, and fades and grows the white star. Stop destroys any running tweens and hides the
 * object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StageClearStarAction : MonoBehaviour {
    public UISprite m_NormalStarUISprite;
    public UISprite m_WhiteStarUISprite;
    public UISprite m_EmptyStarUISprite;
    public UISprite m_BringStarUISprite;
    public float m_StarDelay;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void Play()
    {
        base.gameObject.SetActive(true);
        StepAction("0");
    }

    /// <summary>
    /// Does the same tween cleanup as step "0", then deactivates the object.
    /// </summary>
    public void Stop()
    {
        iTween[] arrTmp;
        arrTmp = GetComponentsInChildren<iTween>(true);

        int i;
        for (i = 0; i < arrTmp.Length; ++i)
        {
            Destroy(arrTmp[i]);
        }

        base.gameObject.SetActive(false);
    }

    /// <summary>
    /// Does nothing. It gives the delay tween in step "0" an onupdate target.
    /// </summary>
    void temp(float value) { }

    void NormalStarAlpha(float fAlpha)
    {
        m_NormalStarUISprite.alpha = fAlpha;
    }

    void WhiteStarAlpha(float fAlpha)
    {
        m_WhiteStarUISprite.alpha = fAlpha;
    }

    /// <summary>
    /// The step is a string because iTween hands onCompleteParams back to this method. Only "0",
    /// "1" and "2" are handled.
    /// </summary>
    void StepAction(string _Step)
    {
        Hashtable ht = new Hashtable();
        
        float fScale;
        float fEndScale;

        fScale = 10;
        fEndScale = 1;

        switch(_Step)
        {
            case "0":
                // Tweens left over from an earlier run are destroyed first so that a replay does
                // not overlap them.
                iTween[] arrTmp;
                arrTmp = GetComponentsInChildren<iTween>(true);

                int i;
                for (i = 0; i < arrTmp.Length; ++i)
                {
                    Destroy(arrTmp[i]);
                }

                NormalStarAlpha(0);
                WhiteStarAlpha(0);
                m_BringStarUISprite.gameObject.SetActive(false);
                m_NormalStarUISprite.gameObject.SetActive(true);

                ht.Clear();
                ht.Add("delay", m_StarDelay);
                ht.Add("from", 0);
                ht.Add("to", 0);
                ht.Add("time", 0);
                ht.Add("onupdate", "temp");
                ht.Add("onComplete", "StepAction");
                ht.Add("onCompleteTarget", base.gameObject);
                ht.Add("onCompleteParams", "1");
                iTween.ValueTo(base.gameObject, ht);
                break;
            case "1":
                fScale = 10;
                fEndScale = 1;
                m_NormalStarUISprite.transform.localScale = new Vector3(fScale, fScale, 1f);

                ht.Clear();
                ht.Add("scale", new Vector3(fEndScale, fEndScale, 1f));
                ht.Add("time", 0.75f);
                ht.Add("delay", 0f);
                ht.Add("onComplete", "StepAction");
                ht.Add("onCompleteTarget", base.gameObject);
                // Only the scale tween carries the completion callback. The 1.0 s fade below has
                // none, so step "2" starts at 0.75 s, before that fade ends.
                ht.Add("onCompleteParams", "2");
                ht.Add("easetype", iTween.EaseType.easeInQuart);
                iTween.ScaleTo(m_NormalStarUISprite.gameObject, ht);



                ht.Clear();
                ht.Add("delay", 0);
                ht.Add("from", 0f);
                ht.Add("to", 1f);
                ht.Add("time", 1.0);
                ht.Add("onupdate", "NormalStarAlpha");
                ht.Add("easetype", iTween.EaseType.easeInQuart);
                iTween.ValueTo(base.gameObject, ht);
                break;
            case "2":
                WhiteStarAlpha(0);
                m_NormalStarUISprite.gameObject.SetActive(false);
                m_BringStarUISprite.gameObject.SetActive(true);

                // Each star adds a quarter to the shared pitch, so with a starting pitch p the
                // third star plays at p + 0.75.
                Main.m_StageResultWindow.m_fStarSoundPitch += 1.0f / 4;
                SoundManager.Instance.PlaySound(true, SoundManager.Sounds.Star_Cost, false, Main.m_StageResultWindow.m_fStarSoundPitch, Main.m_StageResultWindow.m_fStarSoundPitch, true);
                NGUITools.AddChild(base.gameObject, Main.m_EffectLink.m_StageResultStarExplotionEffect);

                ht.Clear();
                ht.Add("delay", 0);
                ht.Add("from", 1f);
                ht.Add("to", 0f);
                ht.Add("time", 1.0);
                ht.Add("onupdate", "WhiteStarAlpha");
                ht.Add("easetype", iTween.EaseType.easeOutQuint);
                iTween.ValueTo(base.gameObject, ht);


                // The white star grows from 1 to 1.2 while it fades from 1 to 0 over one second.
                fScale = 1f;
                fEndScale = 1.2f;
                m_WhiteStarUISprite.transform.localScale = new Vector3(fScale, fScale, 1f);

                ht.Clear();
                ht.Add("scale", new Vector3(fEndScale, fEndScale, 1f));
                ht.Add("time", 1f);
                ht.Add("delay", 0f);
                ht.Add("easetype", iTween.EaseType.easeOutQuint);
                iTween.ScaleTo(m_WhiteStarUISprite.gameObject, ht);
                break;

        }



        
    }
}
