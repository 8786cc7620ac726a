/*
 * Declares an empty class with no fields, properties or methods.
 */
using UnityEngine;

public class Enums
{
	
}
