/*
 * Moves a claw back and forth along x between _min and _max, and runs a catch sequence on request.
 * DoCatch sets _catching, which stops Update's patrol, then chains tweens: it slides on x to the
 * target, opens the claws, drops to _y, closes them and parents the animal, rises to 7.5, destroys
 * the animal, and returns to y 0. It then clears the flags and raises OnCatchComplete.
 * CatchTheStuffedAnimal reads _catching to ignore clicks while a catch runs.
 */
using DG.Tweening;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class Claw : MonoBehaviour
{
    public Transform _leftClaw;
    public Transform _rightClaw;

    public float _speed;
    public float time = 2;
    public float _duration;
    public float distance = 2;

    public float _max;
    public float _min;
    public float _y;

    public float _catchSpeed;

    public bool _motorOn = true;
    public bool _catching = false;

    public Tween _clawMoveTween;

    public event UnityAction<float> OnTryCatch;

    public event UnityAction OnCatchComplete;

    private TimeCalculator tCalc;
    private Vector3 direction;

    private void Start()
    {
        tCalc = new TimeCalculator(distance, time);
        direction = Vector3.right;
    }

    /// <summary>
    /// Moves the claw
    /// </summary>
    public void Update()
    {
        if (_catching)
        {
            return;
        }
        // The direction flips only once x is at or past a bound, so the claw can pass a bound by
        // one frame's step before turning back.
        if (transform.position.x <= _min)
        {
            direction = Vector3.right;
        }
        else if (transform.position.x >= _max)
        {
            direction = Vector3.left;
        }

        // Translate uses local space by default, and Time.deltaTime makes _speed a rate in units
        // per second.
        transform.Translate(_speed * Time.deltaTime * direction);
    }

    /// <summary>
    /// Opens the claws
    /// </summary>
    private void OpenClaws()
    {
        // Rotating the two claws to opposite 15 degree angles over 0.5 s spreads them apart.
        _leftClaw.DORotate(new Vector3(0, 0, -15), 0.5f, RotateMode.Fast);
        _rightClaw.DORotate(new Vector3(0, 0, 15), 0.5f, RotateMode.Fast);
    }

    /// <summary>
    /// Closes the claws
    /// </summary>
    private void CloseClaws()
    {
        _leftClaw.DORotate(new Vector3(0, 0, 0), 0.5f, RotateMode.Fast);
        _rightClaw.DORotate(new Vector3(0, 0, 0), 0.5f, RotateMode.Fast);
    }

    /// <summary>
    /// Plays the catch animation and tries to catch the stuffed animal
    /// </summary>
    /// <param name="position"></param>
    public void DoCatch(Transform position, ObjectSequence animal)
    {
        _clawMoveTween.Pause();
        _catching = true;
        _motorOn = false;
        // delay is the x travel time that TimeCalculator computes from distance and time; it also
        // offsets the later y tweens so the drop begins when the slide ends.
        float delay = tCalc.calcTime(position.position, transform.position);
        transform.DOMoveX(position.position.x, delay).SetEase(Ease.Linear).OnComplete(() =>
        {
            OpenClaws();
        });
        transform.DOMoveY(_y, _catchSpeed).SetDelay(delay).SetEase(Ease.Linear).OnComplete(() =>
        {
            CloseClaws();
            animal.transform.SetParent(transform);
        });
        // Timeline example with delay 1 and _catchSpeed 1: the slide runs from 0 to 1 s, the drop
        // from 1 to 2 s, a 0.5 s pause follows, the rise runs from 2.5 to 4.5 s, and the return
        // takes one more second.
        transform.DOMoveY(7.5f, _catchSpeed * 2).SetDelay(_catchSpeed + delay + .5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            Destroy(animal.gameObject);
            transform.DOMoveY(0, _catchSpeed).SetEase(Ease.Linear).OnComplete(() =>
            {
                _clawMoveTween.PlayForward();
                _catching = false;
                _motorOn = true;
                // The flags are reset before the event, so a handler can begin the next round with
                // the claw already patrolling.
                OnCatchComplete?.Invoke();
            });
        });
    }
}
