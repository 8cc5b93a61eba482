using UnityEngine;

/// <summary>
/// The 20 paylines. Each holds one grid row per reel: 0 bottom, 1 middle, 2 top.
/// </summary>
public class LinePattern {

	public static int[][] allLinePattern = {
		new int[]{1,1,1,1,1}, new int[]{2,2,2,2,2}, new int[]{0,0,0,0,0}, new int[]{2,1,0,1,2},
		new int[]{0,1,2,1,0}, new int[]{2,2,1,0,0}, new int[]{0,0,1,2,2}, new int[]{1,2,1,0,1},
		new int[]{1,0,1,2,1}, new int[]{2,1,1,1,0}, new int[]{0,1,1,1,2}, new int[]{1,2,2,2,1},
		new int[]{1,0,0,0,1}, new int[]{2,1,2,1,2}, new int[]{0,1,0,1,0}, new int[]{1,1,2,1,1},
		new int[]{1,1,0,1,1}, new int[]{2,2,0,2,2}, new int[]{0,0,2,0,0}, new int[]{2,0,2,0,2}
	};
}
