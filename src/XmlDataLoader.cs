using UnityEngine;
using System.Xml;
 
// Xml data loader that has all methods to load data from an xml
public static class XmlDataLoader {
	private static string sPlayersXmlPath			= "Players";

	/// <summary>
	/// The Players text asset must exist under Resources, otherwise playersXml is null.
	/// </summary>
	public static void PopulatePlayers () {
		XmlDocument document = new XmlDocument();
		TextAsset playersXml = (TextAsset)Resources.Load(sPlayersXmlPath, typeof(TextAsset));
		document.LoadXml(playersXml.text);
	}

	public static void LoadXML () {
		PopulatePlayers();
	}
}
