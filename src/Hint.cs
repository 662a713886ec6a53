/*
 * Makes its own object active when PointOut is called, showing the hint.
 */
using UnityEngine;

public class Hint : MonoBehaviour {

	public void PointOut (){
		gameObject.SetActive(true);
		}
	}
