/*
 * Polls the attached particle system twice a second and, once it and its child systems have
 * finished, either deactivates or destroys the game object.
 */
using System.Collections;
using UnityEngine;

[RequireComponent (typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;
 
    void OnEnable()
    {
        // This runs on every enable, so an object that was deactivated and is turned on again
        // resumes checking.
        StartCoroutine("CheckIfAlive");
    }
 
    IEnumerator CheckIfAlive ()
    {
        ParticleSystem ps = this.GetComponent<ParticleSystem>();

        while(true && ps != null)
        {
            yield return new WaitForSeconds(0.5f);
            if(!ps.IsAlive(true))
            {
                if(OnlyDeactivate)
                {
                    this.gameObject.SetActive(false);
                    break;
                }
                else
                    GameObject.Destroy(this.gameObject);
                break;
            }
        }
    }
}
