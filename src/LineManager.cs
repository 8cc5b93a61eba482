/*
 * Controls the drawn pay lines. EnableLine shows a line and records its index in tmpLineNo.
 * TurnBasedLineDisplay then repeats every two seconds: it shows each recorded line alone in turn,
 * then all of them together, and starts again. DisableAllLines stops this cycle, hides every line
 * and clears the record.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LineManager : MonoBehaviour {

	public GameObject[] Lines;
	public static LineManager instance;
	/// <summary>
	/// Indices of the shown lines in the order they were enabled. Enabling a line twice records it
	/// twice.
	/// </summary>
	public List<int> tmpLineNo = new List<int>();
	int currentLine = 0;
	public int no;

	void Start () {
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void EnableAllLines()
	{
		for(int i=0;i<tmpLineNo.Count;i++)
		{
			Lines [tmpLineNo[i]].SetActive (true);
		}
	}

	public void DisableAllLines()
	{
		// The string form matches the string-started coroutine, so a cycle already under way stops
		// too.
		StopCoroutine ("WaitForSomeTime");
		for(int i=0;i<Lines.Length;i++)
			Lines[i].SetActive(false);
		tmpLineNo.RemoveRange (0, tmpLineNo.Count);
	}

	public void EnableLine(int lineNo)
	{
		Lines [lineNo].SetActive (true);
		tmpLineNo.Add (lineNo);
	}

	void DisableLine(int lineNo){
		// Hides every recorded line, whatever index is passed, so the next single line appears
		// alone.
		for(int i=0;i<tmpLineNo.Count;i++){
			Lines[tmpLineNo[i]].SetActive(false);
		}
	}

	public void TurnBasedLineDisplay()
	{
		currentLine = 0;
		if (tmpLineNo.Count > 0) {
			StartCoroutine ("WaitForSomeTime");
		}

	}

	IEnumerator WaitForSomeTime()
	{

		yield return new WaitForSeconds(2f);
		// For recorded lines [3, 7]: at 2 s only 3 shows, at 4 s only 7, at 6 s both, at 8 s only
		// 3 again. While free spins remain, the chain stops after showing the first line.
		if(currentLine < tmpLineNo.Count)
		{
			DisableLine(0);
			Lines [tmpLineNo[currentLine]].SetActive (true);
			currentLine++;
			if(GLOBAL.freeSpin == 0 )
			StartCoroutine ("WaitForSomeTime");
		}else{
			EnableAllLines();
			currentLine = 0;
			StartCoroutine ("WaitForSomeTime");
		}
	}
}
