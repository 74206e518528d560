using System;
using System.Collections;
using UnityEngine;

/** The XOR function but with bias in fitness computation form <http://dl.acm.org/citation.cfm?id=2598441>. */
public class BiasedXOR : ScoreFunction {

	public static readonly String P_K = "k";
	public static readonly String P_P = "p";
	public static readonly String P_RC = "rc";
	
	private static BiasedXOR _instance;
	
	// This value should be zero for the HIFF functions (and else non-zero)
	private int offset = 10;
	
	private BiasedXOR() {
	}
	
	private static double bias = 1;
	private static int K = 2;
	private static int P = 3;
	private static int Rc = 2; // for XOR

	public static BiasedXOR Instance
	{
		get 
		{
			if (_instance == null)
			{
				_instance = new BiasedXOR();
			}
			return _instance;
		}
	}
	
	public int getScoreFromBinary(BitArray b)
	{
		// Uses all 8 bits with P 3: levels of 8, 4, 2, 1 genes with weights 1, 2, 4, 8.
		return offset + eval(bitToIntArray(b), K, P, bias);
	}
	
	private static int eval(int[] genes, int K, int P, double bias) {
		int weight = 1;
		int eval = 0;
		int L = genes.Length;
		
		for (int i = 0; i < L; i++) {
			// With bias 1, 0-bits and 1-bits both score 1 at the bottom level, so it always adds 8
			// for 8 bits.
			eval += (int)f(genes[i], bias);
		}

		for (int p = 1; p <= P; p++) {
			L /= K;
			weight *= Rc;
			
			for (int i = 0; i < L; i++) {
				// Writing into genes[i] while reading genes[2i] is safe because i is never greater
				// than 2i.
				genes[i] = t(genes, i * K, K, P);
				eval += (int)f(genes[i], bias) * weight;
			}
		}
		return eval;
		
	}
	
	private static int t(int[] transform, int first, int K, int P) {
		int t = 0; // by default, an array consists of 0s
		
		for (int i = first + 1; i < first + K; i++) {
			// A pair passes up only when its two bits differ; the left value goes up. Example: 1,0
			// gives 1, but 1,1 gives -1.
			if (transform[first] == negative(transform[i])) t++;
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
