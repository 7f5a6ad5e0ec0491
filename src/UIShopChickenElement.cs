/*
 * Holds private floats for price, numChickens, x and y, which no member reads.
 */
using UnityEngine;

public class UIShopChickenElement
{
	float price = 0;
	float numChickens = 0;
	float x = 0;
	float y = 0;
}
