/*
 * Bind account award states with implicit values: None 0, Not 1, Get 2.
 */
using UnityEngine;

public enum BindAcountAwardType
{
	None,
	Not,
	Get
}
