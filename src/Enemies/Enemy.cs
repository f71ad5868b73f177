/*
 * Base enemy: it counts lives, plays hit and destroy sounds, credits the shooting ship with energy
 * on the killing hit, damages any ship it touches, and removes itself below y = -6. Subclasses set
 * their own speed and lives after calling base.Start.
 */
using Player;
using UI;
using UnityEngine;

namespace Enemies
{
    public class Enemy : MonoBehaviour
    {
        private const float BottomBoundaries = -6f;
        /// <summary>
        /// The default of 3 means the third Damage call kills, and subclasses override it in Start.
        /// </summary>
        protected int lives = 3;
        public Collider2D _collider;
        public AudioClip destroy;
        public AudioClip hit;
        private AudioSource src;
        
        protected Vector2 originCoord;
        protected Vector2 speed;
        protected Rigidbody2D _rigidbody;
        protected Vector2 position;
        protected Sprite _sprite;
        protected SpriteRenderer _spriteRenderer;

        protected void Start()
        {
            _rigidbody = GetComponent<Rigidbody2D>();
            _collider = GetComponent<Collider2D>();
            src = GetComponent<AudioSource>();
        }

        public void Damage(ShipController killer)
        {
            lives -= 1;
            src.clip = hit;
            src.Play();
            // Only the hit that brings lives to exactly zero runs the kill path, so energy is
            // credited once.
            if (lives == 0)
            {
                src.clip = destroy;
                src.Play();
                killer.addEnergy();
                // Hiding the sprite and disabling the collider at once, with destruction delayed
                // 1.5 seconds, lets the destroy sound play while the enemy can no longer be hit or
                // touched.
                _spriteRenderer = GetComponent<SpriteRenderer>();
                _spriteRenderer.enabled = false;
                _collider.enabled = false;
                DestroyEnemy();
            }
        }

        protected void OnCollisionEnter2D(Collision2D collision)
        {
            var target = collision.collider.GetComponent<ShipController>();

            // Touching a ship costs the ship a hit and removes this enemy immediately, with no
            // kill credit.
            if (target)
            {
                target.Damage();
                Destroy(gameObject);
            }
        }

        void DestroyEnemy()
        {
            Destroy(gameObject, 1.5f);
        }

        protected void  FixedUpdate()
        {
            if (IsOutOfScreen())
            {
                Destroy(gameObject);
            }
        }

        private bool IsOutOfScreen()
        {
            var result = false;
            // _rigidbody is set only in Start, so before that the enemy never counts as off
            // screen.
            if (_rigidbody != null)
            {
                result = _rigidbody.position.y < BottomBoundaries;
            }

            return result;
        }
    }
}
