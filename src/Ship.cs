/*
 * Turns the boat by animation: side 0 plays "right" and any other side plays "left", and
 * OnShipTurnDone raises OnShipTurnedDone before going back to idle.
 */
using UnityEngine;
using UnityEngine.Events;

public class Ship : MonoBehaviour
{
    public Animator _animator;

    public event UnityAction OnShipTurnedDone;

    public void TurnShip(int side)
    {
        _animator.Play(side == 0 ? "right" : "left");
    }

    public void OnShipTurnDone()
    {
        OnShipTurnedDone?.Invoke();
        _animator.Play("shipidle");
    }
}
