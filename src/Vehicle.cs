using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A vehicle that drives off when its answer is found. The last event of its animation calls
/// OnAnimationEnd, which tells the game that the drive is over.
/// </summary>
public class Vehicle : MonoBehaviour
{
    public event UnityAction OnAnimationComplete;

    public void OnAnimationEnd()
    {
        OnAnimationComplete?.Invoke();
    }
}
