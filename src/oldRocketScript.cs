/*
 * Once fire is called, moves the rocket along its forward axis at movementSpeed units per second
 * with no end; getDamage returns the damage passed to fire.
 */
using UnityEngine;
using System.Collections;

public class oldRocketScript : MonoBehaviour {
    public float movementSpeed;
    int damage;

    public void fire(int pDamage)
    {
        //Update Variables
        damage = pDamage;
        StartCoroutine(straightFire());
    }

    //RETURN THE DAMAGE
    public int getDamage()
    {
        return damage;
    }

    private IEnumerator straightFire()
    {
		while(true)
		{
            yield return new WaitForEndOfFrame();
			this.transform.position += this.transform.forward * movementSpeed * Time.deltaTime;
            yield return 0;
		}
    }
}
