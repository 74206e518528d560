using UnityEngine;
using System.Collections;

/** The HIFF function but with bias in fitness computation from <http://dl.acm.org/citation.cfm?id=2598441>. */
public class BiasedHIFF : ScoreFunction {

	private static double bias;
	
	private static BiasedHIFF _instance;
	
	private BiasedHIFF() {
	}
	
	private static int K = 2;
	private static int P = 2;
	private static int Rc = 2; // for HIFF
	
	public static BiasedHIFF Instance
	{
		get 
		{
			if (_instance == null)
			{
				_instance = new BiasedHIFF();
			}
			return _instance;
		}
	}

	/**
	 * Disregards the first four bits (preset puzzle)
	 */
	public int getScoreFromBinary(BitArray b) {
		// Skips the first four bits, so an 8-bit answer scores only 4 genes; two levels of 2 are
		// pairs, then one block.
		return (int)eval(bitToIntSubArray(b, 4), K, P, bias);
	}
	
	/// <summary>
	/// genes is overwritten in place level by level; callers must not reuse the array.
	/// </summary>
	private static double eval(int[] genes, int K, int P, double bias) {
		double weight = 1;
		double eval = 0;
		int L = genes.Length;
		
		for (int i = 0; i < L; i++) {
			eval += f(genes[i], bias);
		}
		
		for (int p = 1; p <= P; p++) {
			// L halves each level: 4, 2, 1 for 4 genes with P 2. L must divide by K each time or
			// tail genes are dropped.
			L /= K;
			weight *= Rc;
			
			for (int i = 0; i < L; i++) {
				genes[i] = t(genes, i * K, K, P);
				eval += f(genes[i], bias) * weight;
			}
		}
		return eval;
	}

	private static int t(int[] transform, int first, int K, int P) {
		int t = 0; // by default, an array consists of 0s
		
		// With K 2, the block matches only when both values are equal; -1 pairs with -1 and passes
		// up as -1, scoring 0.
		for (int i = first + 1; i < first + K; i++) {
			if (transform[first] == transform[i]) t++;
		}
		
		if (t == K - 1) return transform[first]; // mixed bits become 0, unmixed become self
		return -1; // creating a mixed bit (will be counted in calling function)
	}

	private static double f(double b, double bias) {
		if (b == -1) return 0; // mixed bits get 0 points
		if (b == 1) return 1; // 1-bits get 1 point
		// bias is never assigned here, so 0-bits score the field's default.
		return bias; // bits 0 get bias
	}
}
