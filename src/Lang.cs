/*
 * Static string table: SetLanguage maps the name attribute of each child of the XML element named
 * after the language to its text, and GetString reads that table.
 */
using System.Xml;
using System.Collections;
using System.Collections.Generic;

public class Lang
{
	private static XmlDocument xml = new XmlDocument();
	private static Hashtable Strings;
	
	public static void SetLanguage(string path, string language)
	{
		// With no resolver set, external references in the file are not fetched.
		xml.XmlResolver = null;
		xml.Load(path);
		Strings = new Hashtable();
		
		XmlElement langEl = xml.DocumentElement[language];
		if (langEl != null)
		{
			IEnumerator ienum = langEl.GetEnumerator();
			while (ienum.MoveNext())
			{
				XmlElement str = (XmlElement)ienum.Current;
				// Hashtable.Add throws if two entries share a name.
				Strings.Add(str.GetAttribute("name"), str.InnerText);
			}
		}
		else
		{
			UnityEngine.Debug.LogError("The specified language does not exist: " + language);
		}
	}
	
	public static string GetString(string name)
	{
		if (!Strings.ContainsKey(name))
		{
			UnityEngine.Debug.LogError("The specified string does not exist: " + name);
			return string.Empty;
		}
		
		return (string)Strings[name];
	}
}
