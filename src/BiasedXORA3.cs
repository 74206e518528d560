using System;
using System.Collections;
using UnityEngine;


/** The XOR function but with bias in fitness computation form <http://dl.acm.org/citation.cfm?id=2598441>. */
public class BiasedXORA3 : ScoreFunction {
	
	public static readonly String P_K = "k";
	public static readonly String P_P = "p";
	public static readonly String P_RC = "rc";
	
	private static BiasedXORA3 _instance;
	
	private BiasedXORA3() {
	}
	
	private static double bias = 1;
	private static int K = 2;
	private static int P = 3;
	private static int Rc = 2; // for XOR
	
	public int getScoreFromBinary(BitArray b)
	{
		// No offset here, unlike BiasedXOR.
		return (int)eval(bitToIntArray(b), K, P, bias);
	}
	
	/// <summary>
	/// The array is changed in place by eval.
	/// </summary>
	public int getScoreFromArray(int[] a)
	{
		return (int)eval(a, K, P, bias);
	}
	
	public static BiasedXORA3 Instance
	{
		get 
		{
			if (_instance == null)
			{
				_instance = new BiasedXORA3();
			}
			return _instance;
		}

	}
	
	private static double eval(int[] genes, int K, int P, double bias) {
		double weight = 1;
		double eval = 0;
		int L = genes.Length;
		
		for (int i = 0; i < L; i++) {
			eval += f(genes[i], bias);
		}
		
		for (int p = 1; p <= P; p++) {
			L /= K;
			weight *= Rc;
			
			for (int i = 0; i < L; i++) {
				genes[i] = t(genes, i * K, K, P);
				eval += f(genes[i], bias) * weight;
			}
		}
		return(eval);
		
	}
	
	private static int t(int[] transform,int first,int K,int P) {
		int t = 0; // by default, an array consists of 0s
		
		for (int i = first + 1; i < first + K; i++) {
			// Only the ordered pairs 1-2, 2-3 and 3-2 pass up, so plain 0/1 input never pairs
			// above the bottom level.
			if((transform[first]==1 && transform[i]==2) || (transform[first]==2 && transform[i]==3) || (transform[first]==3 && transform[i]==2)) t++;
		}
		
		if (t == K - 1) return(transform[first]); // mixed bits become 0, unmixed become self
		return(-1); // creating a mixed bit (will be counted in calling function)
		
	}
	
	private static int negative(int i) {
		if (i == 0) return(1);
		if (i == 1) return(0);
		return(-1);
		
	}
	
	private static double f(double b, double bias) {
		if (b == -1) return(0); // mixed bits get 0 points
		if (b == 1) return(1); // 1-bits get 1 point
		return(bias); // bits 0 get bias
	}
}
