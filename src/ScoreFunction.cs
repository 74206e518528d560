/*
 * Converts between bool arrays, BitArray and int arrays of 0s and 1s for the scoring subclasses.
 */
using UnityEngine;
using System.Collections;

public class ScoreFunction {
	
	public int[] boolArrToIntArray(bool[] b, int size){ // has to be same size as bit array.
		int[] t = new int[size];
		for(int i=0; i<size; i++)
		{
			if(b[i])
			{
				t[i] = 1;
			} else t[i] = 0;
		}
		return t;
	}
	
	public int[] bitToIntArray(BitArray b){
		int size = b.Count;
		int[] t = new int[size];
		for(int i=0; i<size; i++)
		{
			if(b[i])
			{
				t[i] = 1;
			} else t[i] = 0;
		}
		return t;
	}
	
	public int[] bitToIntSubArray(BitArray b, int start){
		int size = b.Count;
		
		// Holds for any start of zero or more; with 12 bits and start 4, bits 4 to 11 become 8
		// ints.
		if(size - start <= size)
		{
			size -= start;
			int[] t = new int[size];
			for(int i=0; i<size; i++)
			{
				if(b[start + i])
				{
					t[i] = 1;
				} else t[i] = 0;
			}
			return t;
		} else return bitToIntArray(b);
	}
	
	public BitArray intToBitArray(int[] a){
		int size = a.Length;
		BitArray b = new BitArray(size);
		for (int i=0; i< size; i++)
		{
			// Any positive value becomes true; 0 and -1 become false.
			if (a[i] > 0)
			{
				b.Set(i, true);
			}
			else b.Set(i, false);
		}
		return b;
	}
}
