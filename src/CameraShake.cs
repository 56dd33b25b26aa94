/*
 * Jitters a transform randomly around the local position captured on enable while shake counts
 * down, then puts it back.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	
	public Transform camTransform;
	
	public float shake;
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;
	
	Vector3 originalPos;
	
	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = (Transform) GetComponent(typeof(Transform));
		}
	}
	
	void OnEnable()
	{
		originalPos = camTransform.localPosition; 
	}
	
	void Update()
	{
		if (shake > 0)
		{
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			shake -= Time.deltaTime * decreaseFactor;
		}
		
		else
		{
			// Clamps an overshot negative countdown to zero; raising shake above zero starts a new
			// shake.
			shake = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
