/*
 * Plays a named animation and shows one mask. OnComplete raises BrushComplete and disables the
 * animator, which PlayAnimation turns back on.
 */
using UnityEngine;
using UnityEngine.Events;

public class Pencil : MonoBehaviour
{
    Animator _animator;
    public GameObject[] _masks;

    public event UnityAction BrushComplete;

    void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void PlayAnimation(string anim, int maskIndex)
    {        
        _animator.enabled = true;
        _animator.Play(anim);
        foreach (GameObject mask in _masks)
        {
            mask.SetActive(false);
        }
        // Indices above 1 are clamped, so 3 shows mask 1.
        if (maskIndex > 1)
            maskIndex = 1;
        _masks[maskIndex].SetActive(true);
    }

    public void OnComplete()
    {
        BrushComplete?.Invoke();
        _animator.enabled = false;
    }
}
