/*
 * Switches a character's Animator between two clips of its controller: PlayAnimation plays the
 * second clip for a given number of seconds and then returns to the first, and CancelTalk returns
 * to the first clip at once.
 */
using System.Collections;
using UnityEngine;

public class CraftCharacter : MonoBehaviour
{
    private Animator anim;

    private AnimationClip[] animationClips;

    // Use this for initialization
    void Awake ()
    {
        anim = GetComponent<Animator>();
        // At least two clips are required: index 0 is the clip returned to, and index 1 is the one
        // played for a duration.
        animationClips = anim.runtimeAnimatorController.animationClips;
    }

    public void PlayAnimation(float duration)
    {
        StartCoroutine(PlayAnimationRoutine(duration));
    }

    public void CancelTalk()
    {
        anim.Play(animationClips[0].name);
    }

    private IEnumerator PlayAnimationRoutine(float duration)
    {
        anim.Play(animationClips[1].name);

        while (duration > 0)
        {
            duration -= Time.deltaTime;
            yield return null;
        }

        anim.Play(animationClips[0].name);
    }
}
