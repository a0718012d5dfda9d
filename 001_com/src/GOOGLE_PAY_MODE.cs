/*
 * Pay modes numbered from 1: NORMAL 1, Contain_Other 2, ONLY_OTHER 3.
 */
using UnityEngine;

public enum GOOGLE_PAY_MODE
{
	NORMAL = 1,
	Contain_Other,
	ONLY_OTHER
}
