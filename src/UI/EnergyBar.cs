/*
 * Energy display: each call adds one step to the slider, which Unity clamps to its maximum, and
 * EmptyBar resets it to zero.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class EnergyBar : MonoBehaviour
    {
        public Slider slider;

        public void AddEnergy()
        {
            slider.value += 1;
        }

        public void EmptyBar()
        {
            slider.value = 0;
        }
    }
}
