/*
 * Holds one player identifier string and has no behaviour of its own.
 */
using UnityEngine;

public class USpeakPlayer {
	
	public string PlayerID;
	
}
