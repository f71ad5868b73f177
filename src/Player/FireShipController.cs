/*
 * Ship with a special attack: pressing its player's FireAlt button with a full energy bar spawns
 * the Special prefab at specialFirePoint and spends all the energy.
 */
using Enemies;
using UnityEngine;

namespace Player
{
    public class FireShipController : ShipController
    {
        [Header("Fire Ship properties")] 
        public Special special;

        /// <summary>
        /// Hides the base Update but calls it first, so normal firing still works.
        /// </summary>
        protected new void Update()
        {
            base.Update();

            if (Input.GetButtonDown("FireAlt" + player) && IsSpecialReady())
            {
                FireSpecial();
            }
        }

        private void FireSpecial()
        {
            Instantiate(special.gameObject, specialFirePoint);
            energyBar.EmptyBar();
            CurrentEnergy = 0;
            specialParticle.SetActive(false);
        }
    }
}
