/*
 * A single lazily created instance scores a bit pattern: 32 when bits 5 and 7 are both set,
 * otherwise 0.
 */
using UnityEngine;
using System.Collections;

public class EasyFunction {
	
	private static EasyFunction _instance;
	
	private EasyFunction() {
	}
	
	public static EasyFunction Instance
	{
		get 
		{
			if (_instance == null)
			{
				_instance = new EasyFunction();
			}
			return _instance;
		}
	}
	
	
	public int getScoreFromBinary(BitArray b)
	{
		if(b[5] && b[7]){
			return 32;
		} else return 0;
	}
	
	private static int eval()
	{
		return 0;
	}
}
