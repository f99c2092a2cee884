/*
 * Walks one animal across a road to the point mirroring its start, stopping before crosswalks
 * until allowed. Move must run first: it picks a random visual, places the animal, flips it toward
 * travel, randomizes speed and hooks the front sensor. Each frame Update picks the crosswalk ahead
 * and decides to stop or walk. It weighs that crosswalk's light, the _canMove and _freeMove flags
 * set by CrosswalkLevel and Crosswalk, and any car in front. At the goal it raises OnCrossComplete
 * and destroys itself.
 */
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class Animal : MonoBehaviour
{
    public float _moveSpeed = 3;
    public Transform _frontSensor;
    public Animator _animator;
    public Crosswalk[] _crosswalks;
    public bool _freeMove;
    public bool _canMove;

    bool _active;
    bool _vertical;
    bool _hasCarInFront;

    Vector3 _startPoint;
    float _tempSpeed;
    float _delta;

    ObjectSequence _tempSequence;
    Crosswalk _faceCrosswalk;

    public event UnityAction<Animal> OnCrossComplete;

    public void Move(Transform point, float diff, Crosswalk[] crosswalks, bool vertical)
    {
        _tempSequence = GetComponent<ObjectSequence>();
        _tempSequence.setRandomCurrentChildIndex();
        _animator = _tempSequence.CurrentChild.GetComponent<Animator>();
        _vertical = vertical;
        // diff shifts the lane across the direction of travel: along x for vertical walkers, along
        // y for horizontal ones.
        _startPoint = _vertical ? new Vector3(point.localPosition.x + diff, point.localPosition.y,0) : new Vector3(point.localPosition.x, point.localPosition.y + diff, 0);
        transform.position = _startPoint;
        if (_vertical)
        {
            transform.localScale = _startPoint.y > 0 ? transform.localScale : new Vector3(transform.localScale.x, transform.localScale.y * -1f, transform.localScale.z);
        }
        else
        {
            transform.localScale = _startPoint.x < 0 ? transform.localScale : new Vector3(transform.localScale.x, transform.localScale.y * -1f, transform.localScale.z);
        }
        _crosswalks = crosswalks;
        _moveSpeed += Random.value;
        // _tempSpeed keeps the randomized cruising speed (base plus 0 to 1) so Update can restore
        // it after a stop sets _moveSpeed to 0.
        _tempSpeed = _moveSpeed;
        _active = true;
        _frontSensor.gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += OnAnimalFrontTriggered;
        _frontSensor.gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerExited += OnAnimalTriggerExit;
    }

    private void OnAnimalTriggerExit(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.CompareTag("car"))
        {
            _hasCarInFront = false;
        }
    }

    private void OnAnimalFrontTriggered(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.CompareTag("car"))
        {
            _hasCarInFront = true;
        }        
    }

    void Update()
    {
        if (_active)
        {            
            // _delta uses last frame's _moveSpeed, read before the branches below change it, so a
            // stop or restart shows in movement one frame later.
            _delta = _moveSpeed * Time.deltaTime;
            // The real target is -goTo, the start mirrored across one axis: a horizontal walker
            // starting at (-8, 0.6) heads to (8, 0.6), a vertical one starting at (0.6, 6) heads
            // to (0.6, -6).
            Vector3 goTo = !_vertical ? new Vector3(_startPoint.x, -_startPoint.y, 0) : new Vector3(-_startPoint.x, _startPoint.y, 0);
            _faceCrosswalk = GetFaceCrosswalk();
            float distance = Vector3.Distance(transform.position, _faceCrosswalk.transform.localPosition);
            if (IsCrossAll())
            {
                _freeMove = true;
            }
            // Reads as (near && !_canMove && !_freeMove) || _hasCarInFront, so a car in front
            // stops the animal anywhere, even mid-crossing. Rebind resets the animation pose
            // before the animator is disabled.
            if (distance < 3.5f && !_canMove && !_freeMove || _hasCarInFront)
            {
                if (_animator != null)
                {                    
                    _animator.Rebind();                    
                    _animator.enabled = false;                    
                }
                _moveSpeed = 0;
            }
            else if(_faceCrosswalk._state == CrosswalkState.RED && distance < 3.5f && !_freeMove)
            {
                // Reached only when the animal is near and not free but _canMove is set, so a
                // click alone does not take it past a RED light.
                if (_animator != null)
                {
                    _animator.Rebind();
                    _animator.enabled = false;
                }
                _moveSpeed = 0;
            }
            else
            {
                if (_animator != null)
                    _animator.enabled = true;
                _moveSpeed = _tempSpeed;
            }
            transform.position = Vector3.MoveTowards(transform.position, -goTo, _delta);
            if(Vector3.Distance(transform.position, -goTo) < 0.1f)
            {
                OnCrossComplete?.Invoke(this);
                Destroy(this.gameObject);
            }
        }        
    }

    /// <summary>
    /// Horizontal walkers get true once no crosswalk lies ahead; for example, from a negative start
    /// with crosswalks at x -2 and 3 and the animal at x 4. Vertical walkers compare only with
    /// _crosswalks[0]'s local y.
    /// </summary>
    private bool IsCrossAll()
    {
        if(!_vertical)
        {
            foreach (Crosswalk crosswalk in _crosswalks)
            {
                if (_startPoint.x < 0)
                {
                    if (crosswalk.transform.position.x > transform.position.x)
                        return false;
                }
                else
                {
                    if (crosswalk.transform.position.x < transform.position.x)
                        return false;
                }
            }
        }
        else
        {
            if(_startPoint.y > 0)
            {
                if (_crosswalks [0].transform.localPosition.y < transform.position.y)
                    return false;
            }
            else
            {
                if (_crosswalks[0].transform.localPosition.y > transform.position.y)
                    return false;
            }
        }
        
        return true;
    }

    /// <summary>
    /// Uses x only and at most the first two crosswalks. From a negative start it faces [0] until
    /// past it, then [1]; otherwise it faces [1] while at or right of it, then [0].
    /// </summary>
    Crosswalk GetFaceCrosswalk()
    {
        if(_crosswalks.Length > 1)
        {
            if(_startPoint.x < 0)
            {
                if (transform.position.x > _crosswalks[0].transform.position.x)
                {
                    return _crosswalks[1];
                }
                else
                {
                    return _crosswalks[0];
                }
            }
            else
            {
                if(transform.position.x < _crosswalks[1].transform.position.x)
                {
                    return _crosswalks [0];
                }
                else
                {
                    return _crosswalks[1];
                }
            }
        }
        else
        {
            return _crosswalks[0];
        }
    }
}
