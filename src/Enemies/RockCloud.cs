/*
 * Enemy that flies diagonally downward and, each time it collides while visible, swaps to a slower
 * return velocity that climbs back the other way, then swaps back on the next such collision.
 */
using System;
using UnityEngine;

namespace Enemies
{
    public class RockCloud : Enemy
    {
        /// <summary>
        /// reversed selects the other pair of ranges, with the horizontal signs swapped.
        /// </summary>
        public bool reversed;

        private Vector2 _reloadSpeed;
        private bool _inversed;

        void Start()
        {
            base.Start();
            _inversed = false;
            if (!reversed)
            {
                speed = new Vector2(UnityEngine.Random.Range(3, 5), UnityEngine.Random.Range(-5, -3));
                // Integer Random.Range(-3, -2) always yields -3, and the vertical part is a float
                // from 0.5 to 1, so the return leg climbs slowly.
                _reloadSpeed = new Vector2(UnityEngine.Random.Range(-3, -2),
                    UnityEngine.Random.Range(0.5f, 1f));
            }
            else
            {
                speed = new Vector2(UnityEngine.Random.Range(-3, -5), UnityEngine.Random.Range(-5, -3));
                _reloadSpeed = new Vector2(UnityEngine.Random.Range(3, 2),
                    UnityEngine.Random.Range(0.5f, 1f));
            }
            _rigidbody.velocity = speed;
            _spriteRenderer = GetComponent<SpriteRenderer>();
        }

        private void FixedUpdate()
        {
            // The velocity is set again on every physics step, so collisions can change its course
            // only by toggling _inversed.
            _rigidbody.velocity = _inversed ? _reloadSpeed : speed;
            base.FixedUpdate();
        }

        new void OnCollisionEnter2D(Collision2D collision)
        {
            // Calling base keeps the ship-damage behaviour that this new method hides.
            base.OnCollisionEnter2D(collision);
            if (_spriteRenderer.isVisible) {
                _inversed = !_inversed;   
            }
        }
    }
}
