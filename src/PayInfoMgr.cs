/*
 * Unity component whose OnEnable hook runs no code when enabled.
 */
using UnityEngine;

public class PayInfoMgr : MonoBehaviour {

	void OnEnable () 
    {
	}
}
