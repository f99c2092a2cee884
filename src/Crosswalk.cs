/*
 * Runs one crosswalk: its light cycle, periodic car spawning and clicks for animals waiting at it,
 * all started by Init. The light coroutine alternates RED and GREEN. Each switch waits until no
 * car exists anywhere in the scene and no animal stands on this crosswalk. Animals entering its
 * trigger get _freeMove so they finish crossing. Leaving clears their flags, so the next crosswalk
 * needs a new click.
 */
using System.Collections;
using System.Collections.Generic;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class Crosswalk : MonoBehaviour
{
    [Header("References")]
    public Transform[] _carSpawnPoints;
    public Car _carPrefab;
    public ObjectSequence[] _lights;

    [Header("Settings")]
    public float _greenTime;
    public float _redTime;
    public float _time;
    public float _repeatRate;
    public CrosswalkState _state;
    public bool _vertical;

    private bool _hasAnimalsOnCrosswalk;
    private bool _forceGreen;
    [SerializeField]
    private List<Collider2D> _targetsOnCrosswalk;
    private bool _hasCarOnCrosswalk;

    public event UnityAction<CrosswalkState> OnCrosswalkClickEvent;

    #region Unity Default Methods  
    public void Init()
    {        
        StartCoroutine(SetCrosswalkLights(CrosswalkState.RED));
        // SpawnCars is called by name after _time seconds, then every _repeatRate seconds; most
        // calls return early.
        InvokeRepeating("SpawnCars", _time, _repeatRate);
        gameObject.AddComponent<MouseEventSystem>().MouseEvent += OnCrosswalkClick;
        _targetsOnCrosswalk = new List<Collider2D>();
    }

    private void OnCrosswalkClick(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.MOUSE_CLICK)
        {
            // Clicks count only while an animal is within 3.5 units; the current state then goes
            // to CrosswalkLevel, which lets animals go only on GREEN.
            if (!HasAwaitingAnimals())
                return;
            if (_state == CrosswalkState.GREEN)
                _forceGreen = true;
            OnCrosswalkClickEvent?.Invoke(_state);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("animal"))
        {
            collision.transform.root.GetComponent<Animal>()._freeMove = true;
            _targetsOnCrosswalk.Add(collision);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("animal"))
        {           
            collision.transform.root.GetComponent<Animal>()._freeMove = false;
            collision.transform.root.GetComponent<Animal>()._canMove = false;
            _targetsOnCrosswalk.Remove(collision);
        }
    }

    #endregion 

    public IEnumerator SetCrosswalkLights(CrosswalkState state)
    {
        // HasVehicles looks at every Car in the scene, so a car at another crosswalk also delays
        // this switch.
        while(HasVehicles() || _targetsOnCrosswalk.Count > 0)
        {
            yield return null;
        }
        foreach(ObjectSequence t in _lights)
        {
            // The state's enum value is used as each light's child index.
            t.setCurrentChildIndex((int)state);
        }
        _state = state;
        float awaitTime = state == CrosswalkState.RED ? _redTime : _greenTime;
        
        yield return new WaitForSeconds(awaitTime);
        // Each phase starts the next coroutine instead of looping: RED lasts _redTime, GREEN lasts
        // _greenTime, plus any waiting above.
        StartCoroutine(SetCrosswalkLights(state == CrosswalkState.RED ? CrosswalkState.GREEN : CrosswalkState.RED));
    }   

    List<Car> _spawnedCars = new List<Car>();    

    public void SpawnCars()
    {   
        if (_spawnedCars == null)       
            _spawnedCars = new List<Car>();
        SpawnCars(this, _carSpawnPoints, _vertical);       
    } 

    public void SpawnCars(Crosswalk crosswalk, Transform[] spawnPoints, bool vertical)
    {
        if (_state == CrosswalkState.GREEN)
            return;
        // At most one car exists in the whole scene, and none spawn during GREEN.
        if (_spawnedCars.Count > 0 || HasVehicles())
            return;
        Car car = Instantiate(_carPrefab);
        car.Move(spawnPoints [new Randomizer(spawnPoints, false).getRandom(false)], crosswalk, vertical);
        car.OnComplete += Car_OnComplete;
        _spawnedCars.Add(car);
    }

    public void Clear()
    {
        if (_spawnedCars != null)
        {
            if (_spawnedCars.Count > 0)
            {
                foreach (Car c in _spawnedCars)
                {
                    Destroy(c.gameObject);
                }
            }
        }
    }

    private void Car_OnComplete(Car car)
    {
        _spawnedCars.Remove(car);
    }

    private bool HasAwaitingAnimals()
    {
        Animal[] animalsInScene = FindObjectsOfType<Animal>();
        if (animalsInScene.Length < 0)
        {
            return false;
        }
        else
        {
            float minDistance = 3.5f;
            foreach (Animal a in animalsInScene)
            {
                // Distance is measured to this crosswalk's local position.
                float dist = Vector3.Distance(a.transform.position, transform.localPosition);
                if (dist < minDistance)
                {
                    return true;
                }
            }
            return false;
        }        
    }

    bool HasVehicles()
    {
        return FindObjectsOfType<Car>().Length > 0;
    }
}
