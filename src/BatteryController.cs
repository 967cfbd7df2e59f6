/*
 * Shows a battery level by scaling a fill sprite horizontally and tinting it from colour
 * thresholds sorted once in Awake; setting Percentage drives both.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class BatteryController : MonoBehaviour {
	public BatteryColor[] batteryColors;
	public tk2dSprite batteryFill;
	Color batteryColor;
	public tk2dSprite batteryOutline;
	List<BatteryColor> bColorList;


	float blinkTime=0;

	float percentage=1f;
	public float Percentage{
		get{return percentage;}
		set{
			percentage=value;
			percentage=Mathf.Clamp(percentage,0f,1f);
			batteryFill.transform.localScale=new Vector3(percentage,1f,1f);
			
			// The list is ascending, so the last threshold not above the level wins: thresholds 0,
			// 0.3 and 0.6 with level 0.5 give the 0.3 colour.
			foreach (BatteryColor b in bColorList) {
				if(percentage>=b.percentage){
					batteryColor=b.color;
				}
			}
			batteryFill.color=batteryColor;
		}
		
	}
	// Use this for initialization
	void Awake () {
		bColorList=new List<BatteryColor>(batteryColors);
		bColorList.Sort(delegate(BatteryColor x, BatteryColor y) {
			return x.percentage.CompareTo(y.percentage);
		});
		
		// This runs after sorting because the setter reads bColorList.
		Percentage=1f;
		
	}
	void Update(){
	}
}

[Serializable]
public class BatteryColor
{
	public float percentage;
	public Color color;
}
