/*
 * Parses a tab-separated table into text rows keyed by their first column, skipping its header
 * row; each remaining column is one language index. GetLine reads a key directly, while
 * GetNextLine steps through the rows in key order with a cursor that LoadFromString resets to
 * zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Localization
{
	public Localization ()
	{
	}

	public void LoadFromString (string localizationString)
	{
		List<string> split = new List<string> (localizationString.Split ('\n'));
		localization.Clear ();
		
		split.RemoveAt (0);
		
		foreach (string s in split) {
			if (s.Length == 0)
				continue;
			string[] l = s.Split ('\t');
			string key = l [0];
			
			List<string> temp = new List<string> (l);
			temp.RemoveAt (0);
			
			// A repeated key makes Add throw.
			localization.Add (key, temp);
		}
		
		keyList = new List<string> (localization.Keys);
		
		currentLine = 0;
	}

	public string GetLine (string key, int language)
	{
		return localization [key] [language];
	}

	public string GetNextLine (int language)
	{

		string text = localization [keyList [currentLine]] [language];
		
		currentLine++;
		return text;
	}
	
	private Dictionary<string, List<string>> localization = new Dictionary<string, List<string>> ();
	private List<string> keyList;
	
	private int currentLine;
}
