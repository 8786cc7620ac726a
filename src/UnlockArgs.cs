/*
 * Carries role unlock data; Notification fills only id and isRandom.
 */
using UnityEngine;

public class UnlockArgs {
	
	public bool isRandom ;

	public int id ;

	public bool isUnlock ;

	public float fill ;

	public string text ;
}
