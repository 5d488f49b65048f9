using UnityEngine;
using System.Xml;

/// <summary>
/// Loads the conversations from the dialogue XML in dialogueAsset.
/// </summary>
public class DialogueManager : MonoBehaviour {
	public TextAsset dialogueAsset;
	public XmlNodeList dialogueList;

	void Start(){
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(dialogueAsset.text);
		dialogueList = doc.GetElementsByTagName("conversation");
	}
}
