/*
 * Looks up the points for a symbol type appearing a given number of times. Rows follow the
 * CONSTANT.OBJECT_TYPE value; columns are counts 1 to 5.
 */
using UnityEngine;

public class PointManager : MonoBehaviour {

	public static int[][] objectPoints =  new int[][]{
		new int[]{0,0,5,15,30},
		new int[]{0,0,5,15,30},
		new int[]{0,0,5,15,30},
		new int[]{0,0,5,15,30},
		new int[]{0,0,15,30,70},
		new int[]{0,0,15,30,70},
		new int[]{0,0,15,30,70},
		new int[]{0,0,50,100,200},
		new int[]{0,0,50,100,200},
		new int[]{0,0,50,100,200},
		new int[]{0,0,500,2500,6000},
		new int[]{0,0,10,10,10},
		new int[]{0,0,10,10,10}
	};

	/// <summary>
	/// Column is the count minus one, so totalObjects must be 1 to 5. For type value 4 with 3
	/// symbols, objectPoints[4][2] gives 15. Counts 1 and 2 give 0 for every type.
	/// </summary>
	public static int getPointsForObjets(int totalObjects,CONSTANT.OBJECT_TYPE objectType)
	{
		return objectPoints[(int)objectType][totalObjects-1];
	}
}
