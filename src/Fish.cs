/*
 * Moves one fish: MoveBack flips it and swims it to a given x, then destroys it, while Jump
 * enables the animator and plays a named clip, and OnJumpComplete disables the animator and raises
 * JumpComplete.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class Fish : MonoBehaviour
{
    public Animator _animator;

    public event UnityAction JumpComplete;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void MoveBack(float destination)
    {
        transform.localScale = new Vector3((transform.localScale.x < 0) ? 1 : -1, 1, 1);
        transform.DOMoveX(destination, 1f).OnComplete(() => { Destroy(gameObject); });
    }

    public void Jump(string animation)
    {
        _animator.enabled = true;
        _animator.Play(animation);
    }

    public void OnJumpComplete()
    {
        _animator.enabled = false;
        JumpComplete?.Invoke();
    }
}    
