/*
 * Hides this object's MeshRenderer on wake while leaving the object active.
 */
using UnityEngine;

public class DisableMeshRendererOnAwake : MonoBehaviour
{
	void Awake ()
	{
		GetComponent<MeshRenderer> ().enabled = false;
	}
}
