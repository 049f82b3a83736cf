/*
 * Loads a text resource and finds language tags of the form <XX> or <XXX>. It returns the quoted
 * text of a "[KEY]" line that falls inside the selected language's block.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class LanguageSystem : MonoBehaviour {
	private string[] LinesS;
	List<string> Languages= new List<string>();
	List<string> Lines= new List<string>();
	List<int> TagLines = new List<int>();
	static int WordCount= 34;
	int blockStart;
	int blockEnd;
	string NewWord;
	string selectedLang;
	string LangSystemPath= "LanguageSystem";

	void Awake(){
		TextAsset txtAsset = Resources.Load(LangSystemPath) as TextAsset;
		LinesS= txtAsset.text.Split('\n');

		foreach(string S in LinesS){
			Lines.Add(S);
		}

		string Content= txtAsset.text;
		// Matches two- or three-character codes, such as <EN> yielding "EN".
		string Pattern= "<..?.>";
		Regex rx= new Regex(Pattern);
		MatchCollection Matches=  rx.Matches(Content);
		foreach(Match mat in Matches){
			string mv= mat.Value;
			mv= mv.Replace("<", string.Empty);
			mv= mv.Replace(">", string.Empty);
			Languages.Add(mv);
		}

		for(int i=0; i< Languages.Count; i++){
			foreach(string item in Lines){
				if(item.Contains("<" + Languages[i] + ">")){
					// IndexOf returns the first identical line, so duplicate lines share one
					// index.
					TagLines.Add(Lines.IndexOf(item));
				}
			}

		}

		Init ();
	}

	void Init(){
		selectedLang = PlayerPrefs.GetString( "selectedLang");

		foreach(string item in Languages){
			if(item == selectedLang){
				// Each language block is assumed to take WordCount + 2 lines. For example, index 1
				// gives blockStart = 36 and blockEnd = 71, and a matched line is used only when its
				// index falls strictly between them.
				blockStart= Languages.IndexOf(item) * (WordCount + 2);
				blockEnd= blockStart + WordCount + 1;
			}
		}
	}

	public string takeData(string word){
		Init ();
		foreach(string item in Lines){
			if(item.Contains("[" + word + "]")){
				CalculateData(word);
			}
		}
		// When no line falls inside the block, this returns the value from the previous call, or
		// null on the first call.
		return NewWord;
	}

	void CalculateData(string value){
		foreach(string item in Lines){
			if(item.Contains("[" + value + "]")){
				int val= Lines.IndexOf(item);
				if(val > blockStart && val < blockEnd){
					// Takes the text between the first and last double quote. For [GARAGE]
					// "Garage", IndexOf gives 9 and LastIndexOf gives 16, so Substring(10, 6)
					// returns Garage.
					NewWord= item.Substring(item.IndexOf("\"") + 1, item.LastIndexOf("\"") - item.IndexOf("\"") - 1);
				}
			}
		}
	}
}
