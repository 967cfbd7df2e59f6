/*
 * Creates a tank every 3 to 5 seconds for as long as this object stays active.
 */
using UnityEngine;
using System.Collections;

public class TankGenerator : MonoBehaviour
{
	public Tank tankPrefab;
	public Transform foregroundTransform;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine (GenerateTanksCoroutine ());
	}

	IEnumerator GenerateTanksCoroutine ()
	{
		while (true) {
			Tank tank = Instantiate (tankPrefab) as Tank;
			// Parenting here with a zero local position puts the tank at the generator;
			// reparenting to the foreground then keeps that world position.
			tank.transform.parent = transform;
			tank.transform.localPosition = Vector3.zero;
			tank.transform.parent = foregroundTransform.transform;
			
			yield return new WaitForSeconds (Random.Range (3f, 5f));
		}
	}
}
