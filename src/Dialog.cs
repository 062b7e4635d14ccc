/*
 * Parses a tab-separated dialog table into rows keyed by their first column and walks them as a
 * chain. After the key, entries 0 to 4 hold a character, a line key, the next key, an end marker
 * and an action. LoadFromString must run before any getter, and it puts the cursor on the first
 * key the dictionary enumerates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Dialog
{
	public Dialog ()
	{
	}

	public void LoadFromString (string dialogString)
	{
		List<string> split = new List<string> (dialogString.Split ('\n'));
		dialog.Clear ();
		
		// The first row is a header and is skipped.
		split.RemoveAt (0);
		
		foreach (string s in split) {
			// Empty rows, such as the one after a trailing newline, hold no line.
			if (s.Length == 0)
				continue;
			string[] l = s.Split ('\t');
			string key = l [0];
			
			List<string> temp = new List<string> (l);
			temp.RemoveAt (0);
			
			// A repeated key makes Add throw.
			dialog.Add (key, temp);
		}

		firstKey = new List<string> (dialog.Keys) [0];

		currentKey = firstKey;
		previousKey = string.Empty;
	}

	public List<string> GetAllCharacterKeys ()
	{
		List<string> returnKeys = new List<string> ();
		List<string> keySet = new List<string> (dialog.Keys);
		
		foreach (string key in keySet) {
			string character = dialog [key] [0];
			
			if (!returnKeys.Contains (character)) {
				returnKeys.Add (character);
			}
		}
		
		return returnKeys;
	}
	
	public string GetCurrentKey ()
	{
		return currentKey;
	}

	public string GetCharacter ()
	{
		return dialog [currentKey] [0];
	}
	
	public string GetLineKey ()
	{
		return dialog [currentKey] [1];
	}
	
	public string GetNextDialogKey ()
	{
		return dialog [currentKey] [2];
	}
	
	public bool IsLastDialog ()
	{
		// Any non-empty entry 3 marks the end of the chain.
		return dialog [currentKey] [3] != string.Empty;
	}
	
	public string GetAction ()
	{
		return dialog [currentKey] [4];
	}
	
	/// <summary>
	/// Returns false when the row being left is marked last, yet still moves to its next key; an
	/// empty next key goes back to the first row.
	/// </summary>
	public bool Next ()
	{
		bool returnValue = !IsLastDialog ();
		
		SetCurrentKey (dialog [currentKey] [2]);
		
		return returnValue;
	}
	
	public void SetCurrentKey (string newKey)
	{
		if (newKey == string.Empty) {
			currentKey = firstKey;
		} else {
			currentKey = newKey;
		}
	}
	
	private Dictionary<string, List<string>> dialog = new Dictionary<string, List<string>> ();
	
	private string currentKey;
	private string previousKey;
	private string firstKey;
}
