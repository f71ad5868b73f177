/*
 * Enemy that falls at a constant 4 units per second while steering sideways toward the ship whose
 * object name is targetShip.
 */
using Player;
using UnityEngine;

namespace Enemies
{
    public class DogCat : Enemy
    {
        [Header("Target ship")]
        public string targetShip = "FireShip";
        
        private Vector2 _destiny;
        private UnityEngine.Camera _camera;
        private ShipController _target;
        
        void Start()
        {
            base.Start();
            speed = new Vector2(2, -4);
            _rigidbody.velocity = speed;
            GameObject targetObject = GameObject.Find(targetShip);
            // If no object has that name, the enemy keeps its initial (2, -4) velocity.
            if(targetObject!= null) 
            { 
                _target = targetObject.GetComponent<ShipController>(); 
            }
        }
        
        void FixedUpdate()
        {
            if(_target != null) 
            {
                // The horizontal speed equals the x gap, so it closes faster from far away: a ship
                // at x 3 and this enemy at x 1 give a horizontal speed of 2.
                _rigidbody.velocity = new Vector2(_target.transform.position.x - _rigidbody.position.x, speed.y);
            }
            base.FixedUpdate();
        }
    }
}
