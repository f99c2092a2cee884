/*
 * Drives one car from its spawn point to the mirrored point across the road and destroys it on
 * arrival. Move places the car and sets its facing. Start runs before the first Update, picks a
 * random visual and hooks trigger events, including a forward distance sensor that brakes behind
 * another car. Update halts the car whenever its crosswalk is GREEN, the animals' turn.
 */
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class Car : MonoBehaviour
{
    public float _speed;
    public Crosswalk _crosswalk;

    private bool _move;
    private bool _insideCrosswalk;
    private bool _brake;
    private bool _moveVertical;

    private ObjectSequence carSequence;
    private Collider2D carCollider;
    private Vector3 _targetToGo;
    private float _tempSpeed;

    [SerializeField]
    private float distanceFromCrosswalk;
    private const float CROSSWALK_MIN_DISTANCE = 8;
    private bool _crosswalkPassed;

    public event UnityAction<Car> OnComplete;

    public float DistanceFromCrosswalk
    {
        get { return distanceFromCrosswalk; }
        private set { distanceFromCrosswalk = value; }
    }

    void Start()
    {
        carSequence = GetComponent<ObjectSequence>();
        carSequence.setRandomCurrentChildIndex();
        carCollider = carSequence.CurrentChild.GetComponent<Collider2D>();       
        carCollider.gameObject.AddComponent<ColliderEventSystem>().TriggerExited += TriggerExit;
        carSequence.CurrentChild.AddComponent<ColliderEventSystem>().TriggerEntered += TriggerEnter;
        GameObject distanceSensor = carSequence.CurrentChild.transform.Find("distanceSensor").gameObject;
        distanceSensor.AddComponent<ColliderEventSystem>().TriggerEntered += OnSensorDetectCar;
        distanceSensor.GetOrAddComponent<ColliderEventSystem>().TriggerExited += OnCarMove;
        _tempSpeed = _speed;
    }

    private void TriggerExit(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.CompareTag("crosswalk"))
            _crosswalkPassed = true;
    }

    private void OnCarMove(ColliderEventSystem eventTarget, Collider2D other)
    {
        // Any collider leaving the sensor releases the brake, not only a car.
        _brake = false;
    }

    private void OnSensorDetectCar(ColliderEventSystem eventTarget, Collider2D other)
    {
        // The car's own collider is excluded so the sensor does not brake on itself.
        if (other != carCollider && other.CompareTag("car"))
            _brake = true;
    }

    private void TriggerEnter(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.CompareTag("crosswalk"))
        {
            _insideCrosswalk = true;
        }        
    }

    public void Move(Transform spawnPoint, Crosswalk crosswalk, bool vertical)
    {
        _moveVertical = vertical;
        _crosswalk = crosswalk;
        Vector3 spawnPosition = new Vector3(spawnPoint.position.x, spawnPoint.position.y, 0);
        transform.position = spawnPosition;        
        _targetToGo = spawnPosition;
        if (!vertical)
        {
            // A scale x of -1 mirrors the sprite so cars spawned on the negative side face the way
            // they drive.
            transform.localScale = new Vector3(spawnPoint.position.x < 0 ? -1 : 1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(spawnPoint.position.y < 0 ? -1 : 1, 1, 1);
        }
        _move = true;
    }

    void Update()
    {        
        // Movement follows the crosswalk's light each frame; green stops the car wherever it is, and
        // so does a car that its sensor detects ahead.
        if (_crosswalk._state == CrosswalkState.GREEN)
        {
            _move = false;
        }
        else
        {
            _move = true;
        }
        if (_move && !_brake)
        {
            float delta = _speed * Time.deltaTime;
            // The destination mirrors the spawn across one axis: a horizontal spawn at (-12, 1)
            // drives to (12, 1), a vertical one at (2, 9) drives to (2, -9).
            Vector3 goTo = !_moveVertical ? new Vector3(-_targetToGo.x, _targetToGo.y, 0) : new Vector3(_targetToGo.x, -_targetToGo.y, 0);
            transform.position = Vector3.MoveTowards(transform.position, goTo, delta);
            if (Vector3.Distance(transform.position, goTo) < 0.1f)
            {
                // OnComplete fires before destruction so Crosswalk can drop the car from its list.
                OnComplete?.Invoke(this);
                Destroy(this.gameObject);
            }
        }
    }
}
