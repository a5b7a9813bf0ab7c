/*
 * Hides this object at Awake unless PlayerPrefs "<object name>_goster" equals 1.
 */
using UnityEngine;

public class ballNewLabel : MonoBehaviour
{
	private void Awake()
	{
		if (PlayerPrefs.GetInt(transform.name + "_goster", 0) != 1)
		{
			transform.gameObject.SetActiveRecursively(false);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
