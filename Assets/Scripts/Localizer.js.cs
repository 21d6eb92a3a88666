/*
 * Loads one language's string table from XML and serves phrases from it. Awake sets the static
 * instance. loadLocalisationXML picks a TextAsset by system language, loadLocalXml parses it, and
 * parseData fills localData and then sends localisationLoaded to this GameObject. getString reads
 * that table, so a table must be loaded first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Localizer : MonoBehaviour
{
	[NonSerialized]
	public static Localizer instance;

	public TextAsset enXml;
	public TextAsset jpXml;
	public TextAsset ruXml;
	public TextAsset chXml;
	public TextAsset itXml;
	public TextAsset esXml;
	public TextAsset koXml;
	public TextAsset trXml;
	public TextAsset ptXml;
	private Dictionary<string, string> localData;

	public virtual void Awake ()
	{
		// A second Localizer only logs, and instance keeps pointing at the first one.
		if (instance)
		{
			print("Only one instance of the Localizer script in a scene is allowed");
		}
		else
		{
			instance = this;
		}
	}

	public static string getString ( string name, UnityScript.Lang.Array @params )
	{
		string phrase = null;
		// localData stays null until parseData has run, so this lookup requires a loaded table.
		instance.localData.TryGetValue(name, out phrase);
		if (phrase == null)
		{
			Debug.LogError((("STRING DOESN'T EXIST: ( " + name + " ) FOR LANG - ") + Application.systemLanguage));
			return null;
		}
		else
		{
			if ( @params != null )
			{
				// Placeholders are numbered from 0: with params ["5"], "{0} stars" becomes "5
				// stars". A non-string element casts to null, and String.Replace with a null
				// replacement deletes the placeholder.
				for (int i = 0; i < @params.length; i++)
				{
					phrase = phrase.Replace((("{" + i) + "}"), @params[i] as string);
				}
			}
			// Each line feed is replaced with the platform newline.
			phrase = phrase.Replace("\n", Environment.NewLine);
			return phrase;
		}
	}

	public static string getString ( string name )
	{
		return getString(name, null);
	}

	public virtual IEnumerator loadLocalisationXML ()
	{
		// In the editor, English is always loaded whatever the system language.
		if (!Application.isEditor)
		{
			switch (Application.systemLanguage)
			{
				case SystemLanguage.English:
				{
					loadLocalXml(enXml);
					break;
				}
				case SystemLanguage.Japanese:
				{
					loadLocalXml(jpXml);
					break;
				}
				case SystemLanguage.Chinese:
				{
					loadLocalXml(chXml);
					break;
				}
				case SystemLanguage.Korean:
				{
					loadLocalXml(koXml);
					break;
				}
				case SystemLanguage.Italian:
				{
					loadLocalXml(itXml);
					break;
				}
				case SystemLanguage.Spanish:
				{
					loadLocalXml(esXml);
					break;
				}
				case SystemLanguage.Russian:
				{
					loadLocalXml(ruXml);
					break;
				}
				case SystemLanguage.Turkish:
				{
					loadLocalXml(trXml);
					break;
				}
				case SystemLanguage.Portuguese:
				{
					loadLocalXml(ptXml);
					break;
				}
				// Any language without its own asset falls back to English.
				default:
				{
					loadLocalXml(enXml);
					break;
				}
			}
		}
		else
		{
			loadLocalXml(enXml);
		}
		// There is no yield, so the load runs as soon as the method is called, and the returned
		// enumerator yields nothing.
		return UnityRuntimeServices.EmptyEnumerator;
	}

	private void loadLocalXml ( TextAsset xmlData )
	{
		System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
		// With no resolver, external DTDs or entities referenced by the XML are not fetched.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(xmlData.text);
		parseData(xmlDoc);
	}

	private void parseData ( System.Xml.XmlDocument xmlDoc )
	{
		// A fresh dictionary replaces the previous language's table rather than merging into it.
		localData = new Dictionary<string, string>();
		System.Collections.IEnumerator xml_strings = xmlDoc.SelectNodes("properties/entry").GetEnumerator();
		while (xml_strings.MoveNext())
		{
			System.Xml.XmlNode node_str = xml_strings.Current as System.Xml.XmlNode;
			// Keys come from each entry's key attribute, and a repeated key keeps the last entry's
			// text.
			localData[node_str.Attributes.GetNamedItem("key").Value] = node_str.InnerText;
		}
		SendMessage("localisationLoaded", null, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Main ()
	{
	}
}
