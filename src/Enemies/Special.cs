/*
 * Enemy with 5 lives, also spawned by the ships' special attack, that moves diagonally downward at
 * a random speed and flips its vertical direction below y = -3.5, and above 3.5 only after its
 * first bounce.
 */
using UnityEngine;

namespace Enemies
{
    public class Special : Enemy
    {
        void Start()
        {
            // base.Start must run first because it fetches the _rigidbody used below.
            base.Start();
            lives = 5;
            _alreadyBounced = false;
            // Integer Random.Range excludes the maximum, so the horizontal speed is 3 or 4 with a
            // random sign and the vertical speed is -5 or -4.
            int topSpeed = Random.Range(3, 5);
            if (Random.Range(0, 2) == 1)
            {
                topSpeed = -topSpeed;
            }
            speed = new Vector2(topSpeed, Random.Range(-5, -3));
            _rigidbody.velocity = speed;
            originCoord = _rigidbody.transform.position;
        }

        private const float Boundaries = 3.5F;
        private bool _alreadyBounced;

        /// <summary>
        /// This does not call base.FixedUpdate, and the bounce below -3.5 keeps the enemy above
        /// Enemy's -6 removal line.
        /// </summary>
        void FixedUpdate()
        {
            if (IsPastBoundaries())
            {
                DoVerticalBounce();
            }
        }

        private void DoVerticalBounce()
        {
            _alreadyBounced = true;
            Vector2 vel = _rigidbody.velocity;
            speed = new Vector2(vel.x, vel.y * -1);
            _rigidbody.velocity = speed;
        }

        private bool IsPastBoundaries()
        {
            Vector2 pos = _rigidbody.position;
            // _alreadyBounced lets it start above 3.5 without bouncing there first.
            return pos.y < -Boundaries || (pos.y > Boundaries && _alreadyBounced);
        }
    }
}
