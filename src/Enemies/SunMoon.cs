/*
 * Drifts the enemy downward at a constant rate while its sideways velocity swings back and forth
 * as a cosine.
 */
using UnityEngine;

namespace Enemies
{
    public class SunMoon : Enemy
    {
        private float _radians;



        // Start is called before the first frame update
        private void Start()
        {
            base.Start();
            speed = new Vector2(4, -2);
            _rigidbody.velocity = speed;
            _radians = 0;
        }

        private new void FixedUpdate()
        {
            var newVelocity = new Vector2(speed.x * Mathf.Cos(_radians), speed.y);
            // Advancing 0.1 radians per physics step completes one full sideways swing in about 63
            // steps (2π / 0.1).
            _radians += 0.1f;
            _rigidbody.velocity = newVelocity;
            base.FixedUpdate();
        }
    }
}
