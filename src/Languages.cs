using System.IO;
using UnityEngine;

/// <summary>
/// Picks the folder of spoken phrases under Resources/Sounds/Multilanguage for the device's language.
/// </summary>
static public class Languages {

	const string DefaultLanguage = "English";

	/// <summary>
	/// A language with no folder of its own gets English.
	/// </summary>
	public static string GetLanguageName()
	{
		string name = Application.systemLanguage.ToString ();
		if (Directory.Exists (Application.dataPath + "/Resources/Sounds/Multilanguage/" + name))
			return name;
		return DefaultLanguage;
	}
}
