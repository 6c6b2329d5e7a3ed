/*
 * Holds a store product identifier as a static string.
 */
using UnityEngine;

public static class DLCConstants {
	
	public static string DLC_BRIMSTONE = "com.telnetor.tilttolive2.brimstonepinballDLC";
}
