/*
 * Pay modes with explicit, non-contiguous values; Other is 1200, lying between IOS_TW and IOS_EN.
 */
using UnityEngine;

public enum MONEY_PAY_MODE
{
	NORMAL = 0,
	IOS_APPSTORE = 1,
	GooglePay = 1000,
	IOS_TW = 1100,
	IOS_EN = 2100,
	MOB_EN = 2200,
	XINMA_ZH = 6000,
	QUICK_APPSTORE = 7000,
	THAI_PAY = 8000,
	XINMA_EN_GP = 9400,
	XINMA_EN_OTHER = 9500,
	Other = 1200
}
