/*
 * Moves one battle unit along a keyframed offset path and plays its attack, hit or skill sprite
 * effect, all through coroutines. PlayAttackAni sets isPlaying and starts PlayShockAni, which
 * picks the effect order from its flags. isPlaying is cleared only when an effect coroutine
 * finishes, so callers polling it wait on the effect, not the movement.
 */
using UnityEngine;
using System.Collections;

public class AttackAniMgr : MonoBehaviour {
    public UISpriteAnimation aniEffect;
    public UISpriteAnimation skillAni;
    public int framesPerSecond;
    /// <summary>
    /// Ascending keyframe numbers counted at framesPerSecond; frames[0] is the delay before the
    /// unit snaps to its start, so at least one entry is needed.
    /// </summary>
    public int[] frames;
    public Vector3[] localPosition;
    public bool isPlaying;

    public void PlayAttackAni(Vector3 v3,bool mPlaySkill,bool underAttack)
    {
        isPlaying = true;
        StartCoroutine(PlayShockAni(v3, mPlaySkill, underAttack));
    }

    IEnumerator PlayAniEffect()
    {
        aniEffect.gameObject.SetActive(true);
        aniEffect.Play();
        while (aniEffect.isPlaying)
            yield return new WaitForEndOfFrame();
        aniEffect.gameObject.SetActive(false);
        isPlaying = false;
    }

    IEnumerator PlaySkillEffect()
    {
        skillAni.gameObject.SetActive(true);
        skillAni.Play();
        while (skillAni.isPlaying)
            yield return new WaitForEndOfFrame();
        skillAni.gameObject.SetActive(false);
        isPlaying = false;
    }

    IEnumerator PlayShockAni(Vector3 v3,bool mPlaySkill,bool underAttack)
    {
        // A skill plays its effect to the end before moving; a hit starts its effect in parallel
        // and moves three frames later; a plain attack moves first and plays its effect last.
        if (mPlaySkill)
            yield return StartCoroutine(PlaySkillEffect());
        else if (underAttack)
        {
            StartCoroutine(PlayAniEffect());
            yield return new WaitForSeconds(3.0f/framesPerSecond);
        }
        yield return new WaitForSeconds((1.0f / framesPerSecond) * frames[0]);
        for (int j = 0; j < frames.Length; j++)
        {

            if (j == 0)
            {
                transform.localPosition = v3;
            }
            else
            {
                int curFrame = frames[j-1];
                while (curFrame < frames[j])
                {
                    curFrame++;
                    // With frames {2, 5} and framesPerSecond 10, after a 0.2 s wait the steps give
                    // factors 1/3, 2/3 and 1, 0.1 s apart.
                    float factor = (float)(curFrame - frames[j-1]) / (frames[j] - frames[j-1]);
                    if(j<localPosition.Length)
                    {
                        // A hit unit follows the mirrored path, moving opposite to an attacker.
                        if(underAttack)
                            transform.localPosition = Vector3.Lerp(v3 + oppositeVector3(localPosition[j-1]), v3 + oppositeVector3(localPosition[j]), factor);
                        else
                            transform.localPosition = Vector3.Lerp(v3 + localPosition[j - 1], v3 + localPosition[j], factor);
                    }
                    yield return new WaitForSeconds(1.0f / framesPerSecond);
                }
            }
        }
        if(!mPlaySkill&&!underAttack)
            StartCoroutine(PlayAniEffect());
    }

    Vector3 oppositeVector3(Vector3 v3)
    {
        return new Vector3(-v3.x,-v3.y,-v3.z);
    }
}
