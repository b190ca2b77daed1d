using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParticleManager : MonoBehaviour {

	private static GameObject[] particle1 = new GameObject[15];
	private static GameObject[] particle2 = new GameObject[12];
	public static GameObject[] particle3 = new GameObject[12];
	public static GameObject[] particle4 = new GameObject[12];

	/// <summary>
	/// This is a coroutine, so it must run through StartCoroutine. count indexes particle1, whose
	/// 15 slots cover the longest Syllables row, so it must be 0 to 14.
	/// </summary>
	public static IEnumerator playParticle (string fxName, Vector3 position, int count)
	{
		Vector3 offset = new Vector3 (0, 0, -8);
		position = position + offset;
		switch (fxName)
		{
			case "blast":

				// The offset z is discarded. Only x and y come from position, and z is fixed at
				// -2.5.
				particle1 [count] = Instantiate (Resources.Load("Prefabs/Confetti2DBlastGreen(Mobile)"), new Vector3(position.x, position.y, -2.5f), Quaternion.identity) as GameObject;
				// Each effect is removed after one second.
				yield return new WaitForSeconds (1);
				Destroy (particle1[count]);
				break;


			// Any other name spawns nothing.
			default:
				break;
		}
	}
}
