/*
 * Reads puzzle configuration from the xmlData TextAsset. parseData first writes six scoring values
 * into Configuration statics. It then builds a Hashtable for each puzzleData node, keyed by
 * puzzleId, and an array of the ids in document order. Both are published to PUZZLE_DATA and
 * PUZZLES_IDS at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PuzzleData : MonoBehaviour
{
	public TextAsset xmlData;

	[NonSerialized]
	public static bool USING_LOCAL_XML = true;

	[NonSerialized]
	public static string[] PUZZLES_IDS = new string[] {};

	[NonSerialized]
	public static Hashtable PUZZLE_DATA = new Boo.Lang.Hash();

	public virtual void loadPuzzleDataXML ()
	{
		loadLocalXml();
	}

	private void loadLocalXml ()
	{
		System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(xmlData.text);
		parseData(xmlDoc);
	}

	private void parseData ( System.Xml.XmlDocument xmlDoc )
	{
		// These nodes are required. SelectSingleNode returns null for a missing node and reading
		// InnerText then throws, which stops the parse with Configuration partly updated and the
		// puzzle tables unchanged.
		Configuration.STARS_MULTIPLIER_BRONZE = UnityBuiltins.parseFloat(xmlDoc.SelectSingleNode("puzzles/starsMultiplierBronze").InnerText);
		Configuration.STARS_MULTIPLIER_SILVER = UnityBuiltins.parseFloat(xmlDoc.SelectSingleNode("puzzles/starsMultiplierSilver").InnerText);
		Configuration.STARS_MULTIPLIER_GOLD = UnityBuiltins.parseFloat(xmlDoc.SelectSingleNode("puzzles/starsMultiplierGold").InnerText);
		Configuration.POINTS_COEF_1 = UnityBuiltins.parseFloat(xmlDoc.SelectSingleNode("puzzles/pointsCoef1").InnerText);
		Configuration.POINTS_COEF_2 = UnityBuiltins.parseFloat(xmlDoc.SelectSingleNode("puzzles/pointsCoef2").InnerText);
		Configuration.POINTS_COEF_3 = UnityBuiltins.parseFloat(xmlDoc.SelectSingleNode("puzzles/pointsCoef3").InnerText);
		// The tables are built in locals and assigned only after the loop, so readers keep the
		// previous data until every node has parsed.
		Hashtable data = new System.Collections.Hashtable();
		UnityScript.Lang.Array ids = new UnityScript.Lang.Array();
		System.Collections.IEnumerator xml_puzzles = xmlDoc.SelectNodes("puzzles/puzzleData").GetEnumerator();
		while (xml_puzzles.MoveNext())
		{
			System.Xml.XmlNode nodePuzzle = xml_puzzles.Current as System.Xml.XmlNode;
			Hashtable puzzle = new System.Collections.Hashtable();
			string puzzleID = nodePuzzle.SelectSingleNode("puzzleId").InnerText;
			// A repeated puzzleId is pushed again here but overwrites its earlier entry in data,
			// so the id array can be longer than the table.
			ids.Push(puzzleID);
			int target2Stars = UnityBuiltins.parseInt(nodePuzzle.SelectSingleNode("target2Stars").InnerText);
			puzzle["target2Stars"] = target2Stars;
			int target3Stars = UnityBuiltins.parseInt(nodePuzzle.SelectSingleNode("target3Stars").InnerText);
			puzzle["target3Stars"] = target3Stars;
			// Only the exact lowercase text "true" counts as true.
			bool unlockedDefault = nodePuzzle.SelectSingleNode("unlockedDefault").InnerText == "true";
			puzzle["unlockedDefault"] = unlockedDefault;
			float difficultyMultiplier = UnityBuiltins.parseFloat(nodePuzzle.SelectSingleNode("difMultiplier").InnerText);
			puzzle["difMultiplier"] = difficultyMultiplier;
			// tileMap and rows are optional, and when absent their keys are left out of the puzzle
			// table rather than given a default.
			if (nodePuzzle.SelectSingleNode("tileMap") != null)
			{
				string tileMap = nodePuzzle.SelectSingleNode("tileMap").InnerText;
				puzzle["tileMap"] = tileMap;
			}
			if (nodePuzzle.SelectSingleNode("rows") != null)
			{
				int rows = UnityBuiltins.parseInt(nodePuzzle.SelectSingleNode("rows").InnerText);
				puzzle["rows"] = rows;
			}
			// commingSoon is optional too, but it is always stored, defaulting to false.
			bool commingSoon = false;
			if (nodePuzzle.SelectSingleNode("commingSoon") != null)
			{
				commingSoon = nodePuzzle.SelectSingleNode("commingSoon").InnerText == "true";
			}
			puzzle["commingSoon"] = commingSoon;
			data[puzzleID] = puzzle;
		}
		PUZZLE_DATA = data;
		PUZZLES_IDS = ids.ToBuiltin(typeof(string)) as string[];
	}

	public virtual void Main ()
	{
	}
}
