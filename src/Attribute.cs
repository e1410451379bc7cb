/*
 * Unity component holding a MeshAttribute reference and an integer target ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class Attribute : MonoBehaviour {

	public MeshAttribute m_MeshAttrib;
	public int targetID;
}
