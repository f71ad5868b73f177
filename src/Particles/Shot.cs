/*
 * Player bullet that removes itself once no camera sees it and, on entering an enemy's trigger,
 * spawns a hit effect on the enemy, damages it on behalf of owner, and disappears.
 */
using Player;
using UnityEngine;

namespace Particles
{
    public class Shot : MonoBehaviour
    {
        private Vector2 _position;
        /// <summary>
        /// ShipController sets this on the prefab before each Instantiate, so every clone carries
        /// the firing ship.
        /// </summary>
        public ShipController owner;
        public GameObject hit;
        
        [SerializeField]
        private Renderer _renderer;

        void Start()
        {
            _renderer = GetComponent<Renderer>();
        }

        void Update()
        {
            if (!_renderer.isVisible)
            {
                Destroy(gameObject);
            }
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            var target = other.GetComponent<Enemies.Enemy>();

            if (target)
            {
                // The effect is parented to the enemy, so it follows the enemy and goes when the
                // enemy is destroyed.
                Instantiate(hit, target.transform);
                target.Damage(owner);
                Destroy(gameObject);
            }
        }
    }
}
