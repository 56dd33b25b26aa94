/*
 * Flies a rocket in two phases once fire is called. It pitches 60 degrees upward and climbs along
 * its forward axis for about fireTime seconds, then turns toward the target once and flies
 * straight on without end.
 */
using UnityEngine;
using System.Collections;

public class ShipRocketScript : MonoBehaviour
{
    public float movementSpeed;
    private int damage;
    private Transform targetTransform;
    private float timer;
    private float fireTime = 3f;
    
    //FIRE THE ROCKET
    public void fire(int pDamage, Transform target)
    {
        //Update Variables
        damage = pDamage;
        targetTransform = target;
		this.transform.eulerAngles = new Vector3(-60,0,0);
        StartCoroutine(goUpCoroutine());
    }

    //RETURN THE DAMAGE
    public int getDamage()
    {
        return damage;
    }

    //ROCKET UPDATE
    //Hit the target
    private IEnumerator goUpCoroutine()
    {
        // Frame time is added after the check, so with fireTime 3 the climb stops on the first
        // check after timer passes 3.
        while(timer <= fireTime)
        {
			yield return new WaitForEndOfFrame();
			this.transform.position += this.transform.forward * movementSpeed * Time.deltaTime;
            timer += Time.deltaTime;
			yield return 0;
        }
        timer = 0;
		this.transform.LookAt(targetTransform.position);
		while(true)
		{
			yield return new WaitForEndOfFrame();
			this.transform.position += this.transform.forward * movementSpeed * Time.deltaTime;
			yield return 0;
		}

    }
}
