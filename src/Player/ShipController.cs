/*
 * Player ship: its velocity follows the player's input axes, a Fire press spawns one or two
 * bullets, and hits drain a one-hit shield before lives, each lost life followed by a short
 * invulnerability. Kills credited through Enemy.Damage fill energy toward a special attack that
 * subclasses use. Losing the last life hides the ship, reports the player number to the
 * GameController and destroys the object after a delay. Pick-ups call AddLive, ShieldUp and
 * FireRateUp, while HudLifes and EnergyBar mirror lives and energy.
 */
using System.Collections;
using Particles;
using UI;
using UnityEngine;

namespace Player
{
    public class ShipController : MonoBehaviour
    {
        /// <summary>
        /// Energy needed for the special; IsSpecialReady tests for exact equality, and addEnergy
        /// stops counting here.
        /// </summary>
        private int _maxEnergy = 5;
        private Rigidbody2D _rigidBody;
        private AudioSource _audioSource;
        private SpriteRenderer _spriteRenderer;
        private Renderer _renderer;

        private bool alive = true;
        private bool inmune = false;
        protected int CurrentEnergy = 0;
        /// <summary>
        /// Number of hits the shield can still absorb.
        /// </summary>
        private int shieldCount = 0;
        
        [Header("Ship properties")]
        public float speed;
        public int lives = 3;
        /// <summary>
        /// Appended to the input names, so player 1 reads Fire1, FireAlt1, Horizontal1 and
        /// Vertical1.
        /// </summary>
        public int player = 0; // To adjust input

        public GameObject specialParticle;
        
        [Header("Effects")]
        public GameObject shield;
        
        [Header("Bullets")]
        public Transform firePoint;
        public Transform specialFirePoint;
        public Shot bullet;
        public Transform firepointPowerUp1;
        public Transform firepointPowerUp2;
        /// <summary>
        /// Set for ten seconds by FirePowerUpTimer, and while set FireBullet fires from both
        /// power-up points instead of firePoint.
        /// </summary>
        private bool firePowerUp = false;
        
        [Header("UI")]
        public EnergyBar energyBar;
        
        [Header("Sounds")]
        public AudioClip fire;
        public AudioClip crash;
        public AudioClip explosion;
        public AudioClip specialReady;
        
        [Header("LivesHUD")]
        public HudLifes hud;

        void Start()
        {
            _rigidBody = GetComponent<Rigidbody2D>();
            _audioSource = GetComponent<AudioSource>();
            _spriteRenderer = GetComponent<SpriteRenderer>();
            _renderer = GetComponent<Renderer>();
            // The bar starts at zero to match CurrentEnergy.
            energyBar.EmptyBar();
        }

        protected void FixedUpdate()
        {
            MoveShip();
        }

        protected void Update()
        {
            // A destroyed ship can no longer fire.
            if (alive && Input.GetButtonDown("Fire" + player))
            {
                FireBullet();
            }
        }

        protected bool IsSpecialReady()
        {
            // addEnergy never raises energy past the maximum, so reaching it exactly means ready.
            return CurrentEnergy == _maxEnergy;
        }

        private void MoveShip()
        {
            // The axes are scaled by speed and replace the velocity each step, so there is no
            // inertia: axes (1, 1) with speed 5 give (5, 5), about 7.07 units per second
            // diagonally.
            var moveDirection = new Vector2(Input.GetAxis("Horizontal" + player), Input.GetAxis("Vertical" + player)) * speed;
            _rigidBody.velocity = moveDirection;
        }

        void FireBullet()
        {
            // Writing owner on the prefab before cloning makes each clone carry this ship, which
            // Shot passes to Enemy.Damage to credit energy.
            bullet.owner = this;
            if (firePowerUp)
            {
                // The clones are parented under the fire points.
                Instantiate(bullet.gameObject, firepointPowerUp1);
                Instantiate(bullet.gameObject, firepointPowerUp2);
                _audioSource.PlayOneShot(fire);
            }
            else
            {
            Instantiate(bullet.gameObject, firePoint);
            _audioSource.PlayOneShot(fire);
            }
        }

        public void Damage()
        {
            // Once destroyed, or while invulnerable, every hit is ignored, including hits on the
            // shield.
            if (alive && !inmune){
            // A shield hit costs no life, sound or invulnerability.
            if (shieldCount > 0)
            {
                shieldCount--;
                if (shieldCount == 0)
                {
                    ShieldDown();                    
                }
            }
            else
            {
                lives--;
                // The crash sound and the 3-second invulnerability apply only while lives remain,
                // so the final hit goes straight to DestroyShip.
                if (lives > 0)
                {
                    _audioSource.PlayOneShot(crash);
                    StartCoroutine("GetInvulnerable");
                }     
                // The HUD is told of every life lost, including the last one.
                hud.ApplyDamage();
                if (lives <= 0) {
                    DestroyShip();
                }
            }
            }
        }
        
        public void AddLive()
        {
            // Lives are capped at 3, and HudLifes.RecoverLife is still called at the cap but
            // changes nothing there.
            lives = Mathf.Clamp(lives + 1, 0, 3);
            hud.RecoverLife();
        }
        
        public void ShieldUp()
        {
            shield.SetActive(true);
            // This sets the count to 1 rather than adding, so a second shield picked up while one
            // is active still blocks only one hit.
            shieldCount = 1;
        }
        
        public void ShieldDown()
        {
            shield.SetActive(false);
        }
        
        public void FireRateUp()
        {
           // Each pick-up starts its own ten-second timer.
           StartCoroutine(FirePowerUpTimer());
        }

        IEnumerator FirePowerUpTimer()
        {
            firePowerUp = true;
            yield return new WaitForSeconds(10);
            firePowerUp = false;
        }

        public void addEnergy()
        {
            // Once the bar is full, further kills add nothing until a subclass spends the energy.
            if (!IsSpecialReady())
            {
                CurrentEnergy++;
                energyBar.AddEnergy();
                // The sound and the particle come only on the step that fills the bar, as when
                // energy goes from 4 to 5.
                if (IsSpecialReady())
                {
                    _audioSource.PlayOneShot(specialReady);
                    specialParticle.gameObject.SetActive(true);
                }    
            }
        }

        private void DestroyShip()
        {
            // Clearing alive stops firing, makes Damage ignore further hits and OnCollisionEnter2D
            // ignore further contacts.
            alive = false;
            _audioSource.PlayOneShot(explosion);
            _spriteRenderer.enabled = false;
            // The body is made kinematic, so collisions no longer push the hidden ship.
            _rigidBody.isKinematic = true;
            var gameManager = GameObject.FindObjectOfType<GameController>();
            gameManager.EndGame(player);
            // The explosion is parented to the ship and lasts as long as the ship does.
            Instantiate(gameManager.explosion, this.transform);
            // The 5-second delay keeps the AudioSource alive, and with it the explosion sound.
            Destroy(this.gameObject, 5f);
        }

        
        void OnCollisionEnter2D(Collision2D collision)
        {
            if (!alive)
            {
                // After death, each collider that touches the ship is set to ignore it, so later
                // contacts pass through.
                Physics2D.IgnoreCollision(collision.collider, GetComponent<Collider2D>());
            }
        }
        
        IEnumerator GetInvulnerable()
        {
            inmune = true;
            // Reading material gives this renderer its own copy, so only this ship turns half
            // transparent during the 3 seconds.
            Color col = _renderer.material.color;
            col.a = 0.5f;
            _renderer.material.color = col;
            yield return new WaitForSeconds(3);
            inmune = false;
            col.a = 1f;
            _renderer.material.color = col;
        }
    }
}
