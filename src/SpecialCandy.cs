/*
 * Builds a fixed CandySetItem list for a mode number instead of reading it from data, with 0.3
 * stored as the delay between items.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialCandy 
{
	public List<CandySetItem> candyList = new List<CandySetItem>();
	public float delayBetweenItems;
	
	private const float VALUE_0_1 = 0.1f;
	private const float VALUE_0_5 = 0.5f;
	private const float VALUE_0_9 = 0.9f;
	private const float VALUE_0_2 = 0.2f;
	private const float VALUE_0_3 = 0.3f;
    private const float VALUE_ZERO = 0.0f;
	
	private const string CANDY_POINT_1 = "point1";
	private const string CANDY_POINT_5 = "point5";
	private const string CANDY_POINT_2 = "point2";
	private const string CANDY_JELLY_1 = "jelly1";
	
	
	public SpecialCandy(int pMode) {
		delayBetweenItems = VALUE_0_3;
		// Mode 0 gives four items. jelly1 and point1 use set fractions (jelly1 low x and high y,
		// point1 the reverse), while point2 and point5 have every value -1, so they use Candy's
		// random ranges.
		if(pMode == 0) {
			CandySetItem jelly1 = new CandySetItem(CANDY_JELLY_1, VALUE_ZERO, VALUE_0_1, VALUE_0_1, VALUE_0_9, VALUE_0_1, VALUE_0_5, VALUE_0_2);
			CandySetItem point1 = new CandySetItem(CANDY_POINT_1, VALUE_0_3, VALUE_0_9, VALUE_0_1, VALUE_0_1, VALUE_0_1, VALUE_0_5, VALUE_0_2);
			CandySetItem point2 = new CandySetItem(CANDY_POINT_2, VALUE_ZERO, -1, -1, -1, -1, -1, -1);
			CandySetItem point5 = new CandySetItem(CANDY_POINT_5, VALUE_ZERO, -1, -1, -1, -1, -1, -1);
			candyList.Add(jelly1);
			candyList.Add(point1);
			candyList.Add(point2);
			candyList.Add(point5);
		} else if(pMode == 1) {
			// Mode 1 gives four default jelly1 items; any other mode leaves the list empty.
			for(int i=0; i<4; i++) {
				CandySetItem jelly1 = new CandySetItem(CANDY_JELLY_1, VALUE_ZERO, -1, -1, -1, -1, -1, -1);
				candyList.Add(jelly1);
			}	
		}
	}
}
