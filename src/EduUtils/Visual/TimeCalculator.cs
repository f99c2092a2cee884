using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Travel times at the speed of distance units per time.
    /// </summary>
    public class TimeCalculator
    {
        readonly float _speed;

        public TimeCalculator(float distance, float time)
        {
            _speed = distance / time;
        }

        public float calcTime(Vector3 from, Vector3 to)
        {
            return Vector3.Distance(from, to) / _speed;
        }
    }
}
